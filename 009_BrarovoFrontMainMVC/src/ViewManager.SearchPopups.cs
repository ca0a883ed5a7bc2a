using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Discounts;
using Brarovo.CashServer.Services.Search;
using Brarovo.Data;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Main.MVC.States;
using Brarovo.Framework.Common;
using Brarovo.Framework.Common.Search;
using Brarovo.Framework.Common.Text;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products.Menus;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
using Brarovo.Front.Main.MVC.States.SearchStates;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC
{
    /// <summary>
    /// Менеджер интерфейса программы.
    /// Контроллер показывает диалоги и обращается к менеджеру интерфейса через свойство серсии <see cref="IServicesAccess{ServiceT}.Services"/>.
    /// Например: Services.ViewManager.Whatever()
    /// </summary>
    public sealed partial class ViewManager : DependencyObject, IViewManager
    {
        #region IViewManager methods

        /// <summary>
        /// Метод для запуска асинхронной задачи с отображением прогресса выполнения
        /// </summary>
        /// <typeparam name="TResult">параметризованный тип результата выполнения задачи</typeparam>
        /// <param name="task">запущенная задача <seealso cref="System.Threading.Tasks.Task"/></param>
        /// <param name="message">сообщение в ProgressBar-е</param>
        /// <param name="messages">выводимые в ProgressBar-е сообщения</param>
        /// <param name="canShowAtShutdown">Показывать ли окно загрузки в процессе закрытия кассы</param>
        /// <returns>Результат выполнения задачи</returns>
        public TResult ExecuteWithProgressBar<TResult>(Task<TResult> task, String message,
            IObservable<String> messages = null, bool canShowAtShutdown = false)
        {
            // Both arguments are required. The message is checked even when the task has already
            // finished and no overlay is shown.
            if (task == null)
                throw new ArgumentNullException("task");
            if (message == null)
                throw new ArgumentNullException("message");

            // Overlays and views may only be touched from the UI thread, so calls from other
            // threads fail here before any state changes.
            Framework.Common.UiDispatcher.VerifyAccess();

            // A task that has already finished is handled without showing the overlay, so a fast
            // task never flashes the progress bar.
            if (task.Status == TaskStatus.RanToCompletion)
            {
                return task.Result;
            }
            // A faulted task holds an AggregateException. Flattening removes nested aggregates.
            // With a single inner exception that one is rethrown, so callers can catch the real
            // exception type. With several, the whole aggregate is rethrown.
            if (task.Status == TaskStatus.Faulted)
            {
                var aggregateException = task.Exception.Flatten();
                throw ExceptionHelper.PrepareForRethrow(aggregateException.InnerExceptions.Count == 1
                    ? aggregateException.InnerException
                    : aggregateException);
            }
            // A cancelled task gives default(TResult), for example null or 0, not an exception.
            // Callers cannot tell cancellation from a real default result.
            if (task.Status == TaskStatus.Canceled)
            {
                return default(TResult);
            }

            // Only a task still running reaches the overlay. By default the overlay is not shown
            // while the till is closing.
            var state = new ProgressBarState<TResult>(task, message, messages) { CanShowAtShutdown = canShowAtShutdown };

            return ShowProgressBarWithResult<TResult>(state);
        }

        [Obsolete]
        public IDisposable ShowProgressBar(IObservable<String> messages)
        {
            if (messages == null)
                throw new ArgumentNullException("messages");

            Framework.Common.UiDispatcher.VerifyAccess();

            // Only one disposable progress bar may exist at a time. The field is cleared when it
            // is disposed, so a second call must wait until the first is disposed.
            if (disposableProgressBar != null)
                throw new InvalidOperationException("Only one disposable progress bar allowed.");

            // The glass pane is shown before the progress view, so input to the views underneath
            // is blocked while it is up.
            ShowPane(transparentGlassPane);

            var model = ModelFactory.GetProgressBar();
            // Messages may arrive on any thread. They are moved to the UI dispatcher before the
            // model text is set, because the model is bound to a WPF view.
            var subscription = messages.ObserveOn(Framework.Common.UiDispatcher.DispatcherScheduler).Subscribe(s => model.Text = s);

            var progressView = ViewFactory.GetView<ProgressBarView>(model);

            AddView(progressView, Visibility.Visible);
            // progressBarCount counts every visible progress bar. HideGlassPanesIfRequired reads
            // it, so each increment here must be matched by the decrement in the dispose action.
            progressBarCount++;

            // Disposing reverses the setup: the counter goes down, the view is removed, the
            // message feed stops, and the glass pane is hidden if nothing else needs it. The field
            // is cleared last, so a new progress bar can then be shown. Disposable.Create runs
            // this action only on the first Dispose.
            disposableProgressBar = Disposable.Create(() =>
            {
                progressBarCount--;
                RemoveView(progressView);
                subscription.Dispose();

                HideGlassPanesIfRequired();

                disposableProgressBar = null;
            });

            return disposableProgressBar;
        }

        /// <summary>
        /// Показывает диалог Поиск пользователя.
        /// </summary>
        /// <param name="users">Пользователи для поиска.</param>
        /// <param name="searchAlgorithmFreezed">Алгоритм поиска.</param>
        /// <param name="getStringSearchDetailedInfo">Функция получения детальной информации о поиске.</param>
        /// <param name="title">The title.</param>
        /// <param name="validationCallback">simple validation</param>
        /// <returns>Информация о результате диалога.</returns>
        public SearchMatches<UserSelectionResult> ShowUserSearchPopup(IEnumerable<UserSelectionResult> users,
            SearchAlgorithm<UserSelectionResult> searchAlgorithmFreezed,
            Func<StringSearchModel<UserSelectionResult>, string> getStringSearchDetailedInfo, string title,
            Func<UserSelectionResult, Brarovo.Front.Common.MessageBox.ValidationResult> validationCallback)
        {
            var state = new UserSearchState(users, searchAlgorithmFreezed, getStringSearchDetailedInfo, title, validationCallback);

            // Closing the dialog without a choice gives an empty Maybe, and GetValueOrDefault
            // turns it into null. Callers must check the result for null. The same applies to
            // every search popup below that calls GetValueOrDefault.
            return ShowPopupWithResult<Maybe<SearchMatches<UserSelectionResult>>>(state).GetValueOrDefault();
        }

        public SearchMatches<ICustomerEntity> ShowCustomerSearchPopup(SearchAlgorithm<ICustomerEntity> searchAlgorithmFreezed,
            Func<StringSearchModel<ICustomerEntity>, string> getStringSearchDetailedInfo, string searchString,
            ISet<Guid> highlightedCustomerIds, string title, string newCustomerButtonTitle, bool isVisibleSkipButton = false,
            Func<StringSearchModel<ICustomerEntity>, bool> whereFunc = null,
            SearchCustomersType searchCustomersType = SearchCustomersType.ReplaceNothing)
        {
            // The customer dialog can highlight the customers whose ids are given and show a
            // button for creating a new customer. whereFunc is null by default.
            var state = new CustomerSearchState(searchAlgorithmFreezed, getStringSearchDetailedInfo, searchString,
                highlightedCustomerIds, isVisibleSkipButton, whereFunc, title, newCustomerButtonTitle, searchCustomersType);

            return ShowPopupWithResult<Maybe<SearchMatches<ICustomerEntity>>>(state).GetValueOrDefault();
        }

        public SearchMatches<ICustomerEntity> ShowOrganizationSearchPopup(SearchAlgorithm<ICustomerEntity> searchAlgorithmFreezed,
            Func<StringSearchModel<ICustomerEntity>, string> getStringSearchDetailedInfo, string searchString,
            ISet<Guid> highlightedCustomerIds, bool isVisibleSkipButton = false, Func<StringSearchModel<ICustomerEntity>, bool> whereFunc = null)
        {
            // The organisation dialog uses the same result type as the customer dialog,
            // ICustomerEntity. It takes no title and no new-customer button caption.
            var state = new OrganizationSearchState(searchAlgorithmFreezed, getStringSearchDetailedInfo, searchString, highlightedCustomerIds, isVisibleSkipButton, whereFunc);

            return ShowPopupWithResult<Maybe<SearchMatches<ICustomerEntity>>>(state).GetValueOrDefault();
        }

        public SearchMatches<ICustomerEntity> ShowCustomerSearchWithEditPopup(SearchAlgorithm<ICustomerEntity> searchAlgorithmFreezed,
            Func<StringSearchModel<ICustomerEntity>, string> getStringSearchDetailedInfo, string searchString,
            string title, string newCustomerButtonTitle,
            Func<StringSearchModel<ICustomerEntity>, bool> whereFunc)
        {
            // The edit variant takes no highlighted ids and no skip button.
            var state = new CustomerSearchWithEditState(searchAlgorithmFreezed, getStringSearchDetailedInfo, searchString,
                whereFunc, title, newCustomerButtonTitle);

            return ShowPopupWithResult<Maybe<SearchMatches<ICustomerEntity>>>(state).GetValueOrDefault();
        }

        public SearchMatches<ICustomerEntity> ShowOrganizationSearchWithEditPopup(SearchAlgorithm<ICustomerEntity> searchAlgorithmFreezed,
            Func<StringSearchModel<ICustomerEntity>, string> getStringSearchDetailedInfo, string searchString,
            Func<StringSearchModel<ICustomerEntity>, bool> whereFunc = null)
        {
            var state = new OrganizationSearchWithEditState(searchAlgorithmFreezed, getStringSearchDetailedInfo, searchString, whereFunc);

            return ShowPopupWithResult<Maybe<SearchMatches<ICustomerEntity>>>(state).GetValueOrDefault();
        }

        public SearchMatches<IAddressModel> ShowAddressSearchRuDaData(IEnumerable<IAddressModel> addresses,
            SearchAlgorithm<IAddressModel> searchAlgorithmFreezed, Func<StringSearchModel<IAddressModel>, string> getStringSearchDetailedInfo,
            string initialSearchString, string title, ICustomerModel customer, string buttonCaption,
            bool isVisibleEditButton, bool isSearchLineHidden, bool isVisibleItemEditButton, bool isManuallySearch,
            bool isAsyncExternalAddressSearch)
        {
            // initialSearchString is not passed to the state. The flags go on in the state
            // constructor's own order, which differs from this method's parameter order.
            var state = new AddressModelSearchState(addresses, searchAlgorithmFreezed, title, customer, buttonCaption, getStringSearchDetailedInfo, isVisibleEditButton, isSearchLineHidden, isVisibleItemEditButton, isManuallySearch, isAsyncExternalAddressSearch);
            return ShowPopupWithResult<Maybe<SearchMatches<IAddressModel>>>(state).GetValueOrDefault();
        }

        public SearchMatches<EncodingMetadataLookup> ShowEncodingSearchPopup(
            SearchAlgorithm<EncodingMetadataLookup> searchAlgorithmFreezed, 
            Func<StringSearchModel<EncodingMetadataLookup>, string> getStringSearchDetailedInfo, 
            string searchString, 
            string title)
        {
            // The list of encodings always comes from EncodingMetadataLookup, not from the caller.
            // searchString is not passed to the state, so the dialog opens with no starting query.
            var state = new EncodingInfoSearchState(
                EncodingMetadataLookup.GetSupportedEncodings(),
                searchAlgorithmFreezed,
                getStringSearchDetailedInfo,
                title);

            return ShowPopupWithResult<Maybe<SearchMatches<EncodingMetadataLookup>>>(state).GetValueOrDefault();
        }

        public SearchMatches<IAddressModel> ShowAddressSearchRuDaData(SearchAlgorithm<IAddressModel> searchAlgorithmFreezed, string title,
            ICustomerModel customer, string buttonCaption)
        {
            // There is no local list of addresses. The search runs only against the external
            // address source, shows no extra detail text, and hides the edit, search-line and item
            // buttons.
            var state = new AddressModelSearchState(null, searchAlgorithmFreezed, title, customer, buttonCaption,
                _ => String.Empty, false, false, false, false, isAsyncExternalAddressSearch: true);
            return ShowPopupWithResult<Maybe<SearchMatches<IAddressModel>>>(state).GetValueOrDefault();
        }

        /// <summary>
        /// Показывает диалог Поиск адреса.
        /// </summary>
        /// <param name="addresses">Адреса для поиска.</param>
        /// <param name="searchAlgorithmFreezed">Алгоритм поиска.</param>
        /// <param name="getStringSearchDetailedInfo">Функция получения детальной информации о поиске.</param>
        /// <param name="initialSearchString">Подстрока, изначально содержащаяся в поиске</param>
        /// <param name="title">Заголовок окна</param>
        /// <param name="customer">Клиент, который будет установлен в адрес в результате поиска.</param>
        /// <param name="buttonCaption">Описание кнопки</param>
        /// <param name="isVisibleEditButton">Видна ли кнопка "детали адреса"</param>
        /// <param name="isSearchLineHidden">Результат поиска показывается сразу после открытия окна</param>
        /// <param name="isVisibleItemEditButton">Видны ли кнопки "детали адреса" каждого адреса в списке поиска</param>
        /// <param name="isAsyncExternalAddressSearch">Разрешен ли поиск на стороне программы 1С</param>
        /// <returns>Информация о результате диалога.</returns>
        public SearchMatches<IAddress> ShowAddressSearchRuDaData(IEnumerable<IAddress> addresses,
            SearchAlgorithm<IAddress> searchAlgorithmFreezed,
            Func<StringSearchModel<IAddress>, string> getStringSearchDetailedInfo,
            string initialSearchString,
            string title,
            ICustomerModel customer, string buttonCaption,
            bool isVisibleEditButton,
            bool isSearchLineHidden,
            bool isVisibleItemEditButton,
            bool isAsyncExternalAddressSearch)
        {
            // The state is built without initialSearchString, so it does not affect the dialog.
            var state = new AddressSearchState(addresses, searchAlgorithmFreezed, title, customer, buttonCaption, getStringSearchDetailedInfo, isVisibleEditButton, isSearchLineHidden, isVisibleItemEditButton);
            return ShowPopupWithResult<Maybe<SearchMatches<IAddress>>>(state).GetValueOrDefault();
        }

        public SearchMatches<IAddressModel> ShowAddressSearchPopup(IEnumerable<IAddressModel> addresses,
            SearchAlgorithm<IAddressModel> searchAlgorithmFreezed, Func<StringSearchModel<IAddressModel>, string> getStringSearchDetailedInfo)
        {
            // This overload uses the state's short constructor, which takes no title, customer or
            // buttons.
            var state = new AddressModelSearchState(addresses, searchAlgorithmFreezed, getStringSearchDetailedInfo);

            return ShowPopupWithResult<Maybe<SearchMatches<IAddressModel>>>(state).GetValueOrDefault();
        }

        /// <summary>
        /// Показывает диалог выбора улицы.
        /// </summary>
        /// <param name="searchAlgorithmFreezed">Алгоритм поиска улиц.</param>
        /// <param name="getStringSearchDetailedInfo">Функция получения детальной информации о поиске.</param>
        /// <param name="initialSearchString">Подстрока, изначально содержащаяся в поиске</param>
        /// <param name="showCity">Показывать улицы из всех городов</param>
        /// <returns>Информация о результате диалога.</returns>
        public SearchMatches<IStreet> ShowStreetSearchPopup(SearchAlgorithm<IStreet> searchAlgorithmFreezed,
            Func<StringSearchModel<IStreet>, string> getStringSearchDetailedInfo, string initialSearchString,
            bool showCity)
        {
            // showCity is passed through unchanged. Street filtering by city is decided inside
            // StreetSearchState.
            var state = new StreetSearchState(searchAlgorithmFreezed, getStringSearchDetailedInfo, initialSearchString,
                showCity);

            return ShowPopupWithResult<Maybe<SearchMatches<IStreet>>>(state).GetValueOrDefault();
        }

        /// <summary>
        /// Показывает диалог выбора зоны доставки.
        /// </summary>
        /// <param name="deliveryZoneAddressBindings">Зоны доставки.</param>
        /// <param name="searchAlgorithmFreezed">Алгоритм поиска.</param>
        /// <param name="getStringSearchDetailedInfo">Функция получения детальной информации о поиске.</param>
        /// <param name="initialSearchString">Подстрока, изначально содержащаяся в поиске</param>
        /// <returns>Информация о результате диалога.</returns>
        public SearchMatches<IDeliveryZoneAddressBindingModel> ShowDeliveryZoneSearchPopup(
            IEnumerable<IDeliveryZoneAddressBindingModel> deliveryZoneAddressBindings,
            SearchAlgorithm<IDeliveryZoneAddressBindingModel> searchAlgorithmFreezed,
            Func<StringSearchModel<IDeliveryZoneAddressBindingModel>, string> getStringSearchDetailedInfo, string initialSearchString)
        {
            // The initial text is placed in the search line when the zone dialog opens.
            var state = new DeliveryZoneSearchState(deliveryZoneAddressBindings, searchAlgorithmFreezed, getStringSearchDetailedInfo, initialSearchString);

            return ShowPopupWithResult<Maybe<SearchMatches<IDeliveryZoneAddressBindingModel>>>(state).GetValueOrDefault();
        }

        /// <summary>
        /// Показывает диалог выбора официанта.
        /// </summary>
        /// <param name="waiters">Список официантов.</param>
        /// <param name="searchAlgorithmFreezed">Алгоритм поиска.</param>
        /// <param name="getStringSearchDetailedInfo">Функция получения детальной информации о поиске.</param>
        /// <returns>Информация о результате диалога.</returns>
        public SearchMatches<IWaiterModel> ShowWaiterSearchPopup(IEnumerable<IWaiterModel> waiters,
            SearchAlgorithm<IWaiterModel> searchAlgorithmFreezed, Func<StringSearchModel<IWaiterModel>, string> getStringSearchDetailedInfo)
        {
            var state = new WaiterSearchState(waiters, searchAlgorithmFreezed, getStringSearchDetailedInfo);

            return ShowPopupWithResult<Maybe<SearchMatches<IWaiterModel>>>(state).GetValueOrDefault();
        }

        /// <summary>
        /// Показывает диалог выбора региона доставки.
        /// </summary>
        /// <param name="sourceRegions">Список регионов доставки.</param>
        /// <param name="searchAlgorithmFreezed">Алгоритм поиска.</param>
        /// <param name="getStringSearchDetailedInfo">Функция получения детальной информации о поиске.</param>
        /// <param name="initiallySelectedRegion">Регион, выбранный по умолчанию.</param>
        /// <returns>Информация о результате диалога.</returns>
        public SearchMatches<IRegion> ShowDeliveryRegionSearchPopup(
            IEnumerable<IRegion> sourceRegions,
            SearchAlgorithm<IRegion> searchAlgorithmFreezed,
            Func<StringSearchModel<IRegion>, string> getStringSearchDetailedInfo,
            IRegion initiallySelectedRegion)
        {
            // initiallySelectedRegion is given to the state as the region selected when the dialog
            // opens. It can be one that is not in sourceRegions. The same holds for the product,
            // source and city dialogs below.
            var state = new RegionSearchState(sourceRegions, searchAlgorithmFreezed, getStringSearchDetailedInfo, initiallySelectedRegion);

            return ShowPopupWithResult<Maybe<SearchMatches<IRegion>>>(state).GetValueOrDefault();
        }

        /// <summary>
        /// Показывает диалог выбора продукта егаис.
        /// </summary>
        /// <param name="sourceProducts">Список продуктов егаис.</param>
        /// <param name="searchAlgorithmFreezed">Алгоритм поиска.</param>
        /// <param name="getStringSearchDetailedInfo">Функция получения детальной информации о поиске.</param>
        /// <param name="initiallySelectedProduct">Продукт, выбранный по умолчанию.</param>
        /// <returns>Информация о результате диалога.</returns>
        public SearchMatches<IEgaisProductInfo> ShowEgaisProductSearchPopup(
            IEnumerable<IEgaisProductInfo> sourceProducts,
            SearchAlgorithm<IEgaisProductInfo> searchAlgorithmFreezed,
            Func<StringSearchModel<IEgaisProductInfo>, string> getStringSearchDetailedInfo,
            IEgaisProductInfo initiallySelectedProduct)
        {
            var state = new EgaisProductSearchState(sourceProducts, searchAlgorithmFreezed, getStringSearchDetailedInfo, initiallySelectedProduct);

            return ShowPopupWithResult<Maybe<SearchMatches<IEgaisProductInfo>>>(state).GetValueOrDefault();
        }

        /// <summary>
        /// This method returns the Maybe unchanged, unlike the other search popups. Callers can
        /// then tell a closed dialog from a result that has no match, which matters when
        /// allowResetCourier lets the courier be cleared.
        /// </summary>
        public Maybe<SearchMatches<ICourier>> ShowCommonCourierSearchPopup(IEnumerable<ICourier> sourceCouriers,
            IDeliveryModel delivery, SearchAlgorithm<ICourier> searchAlgorithmFreezed,
            Func<IUser, int> getCourierDeliveriesCount, bool allowResetCourier, string searchButtonCancelText)
        {
            var state = new CourierSearchState(sourceCouriers, delivery, searchAlgorithmFreezed, getCourierDeliveriesCount, allowResetCourier, searchButtonCancelText);

            return ShowPopupWithResult<Maybe<SearchMatches<ICourier>>>(state);
        }

        /// <summary>
        /// Показывает диалог выбора источника информации о клиенте
        /// </summary>
        public SearchMatches<IMarketingSource> ShowMarketingSourceSearchPopup(
            IEnumerable<IMarketingSource> source,
            SearchAlgorithm<IMarketingSource> searchAlgorithmFreezed,
            Func<StringSearchModel<IMarketingSource>, string> getStringSearchDetailedInfo,
            IMarketingSource selected)
        {
            var state = new MarketingSourceSearchState(source, searchAlgorithmFreezed, getStringSearchDetailedInfo, selected);

            return ShowPopupWithResult<Maybe<SearchMatches<IMarketingSource>>>(state).GetValueOrDefault();
        }

        /// <summary>
        /// Показывает диалог выбора города.
        /// </summary>
        /// <param name="sourceCities">Список городов.</param>
        /// <param name="searchAlgorithmFreezed">Алгоритм поиска.</param>
        /// <param name="getStringSearchDetailedInfo">Функция получения детальной информации о поиске.</param>
        /// <param name="selectedCity">Город, выбранный по умолчанию.</param>
        /// <returns>Информация о результате диалога.</returns>
        public SearchMatches<ICity> ShowCitySearchPopup(IEnumerable<ICity> sourceCities,
            SearchAlgorithm<ICity> searchAlgorithmFreezed,
            Func<StringSearchModel<ICity>, string> getStringSearchDetailedInfo,
            ICity selectedCity)
        {
            var state = new CitySearchState(sourceCities, searchAlgorithmFreezed, getStringSearchDetailedInfo, selectedCity);

            return ShowPopupWithResult<Maybe<SearchMatches<ICity>>>(state).GetValueOrDefault();
        }

        /// <summary>
        /// Выводести диалог поиска товара по наименованию.
        /// </summary>
        /// <param name="filter">Фильтр, определяющий доступность товара</param>
        /// <param name="productPriceProvider">стоимости групп</param>
        /// <param name="advancedSearch">Флаг, определяющий будет ли отображено упрощенное окно выбора продуктов</param>
        /// <param name="switchBetweenSearches">Флаг возможности перехода между окнами расширенного и простого поиска</param>
        /// <param name="needBarcodeProductSearch">Флаг, определяющий, нужно ли выполнять повторный поиск по фразе для поиска по штрихкоду.</param>
        /// <param name="selectProductFunc">Предикат для выбора нужных продуктов из каталога.</param>
        /// <returns>Информация о результате поиска продукта, с указанным именем</returns>
        public FoundProductInfo ShowProductSearchPopup(IProductTreeFilter filter,
                                                       IProductPriceProvider productPriceProvider,
                                                       bool advancedSearch = false,
                                                       bool switchBetweenSearches = true,
                                                       bool needBarcodeProductSearch = false,
                                                       Func<IProductModel, bool> selectProductFunc = null)
        {
            // Both arguments are used to build every dialog in the loop, so they are checked
            // before the catalogue is read.
            if (filter == null)
                throw new ArgumentNullException("filter");
            if (productPriceProvider == null)
                throw new ArgumentNullException("productPriceProvider");

            // The config can force the advanced dialog, but a caller passing true cannot be
            // overridden back to simple here.
            advancedSearch = advancedSearch || Services.Config.UseAdvancedProductSearchDialog;

            // The filtered, name-sorted catalogue is built once before the loop and shared by
            // every dialog the loop opens. Products added to the catalogue while the dialog is
            // open are not shown until the next call.
            var allProducts = ModelFactory.AllProducts.GetAllProducts()
                .Where(filter.Check)
                .OrderBy(model => model.Name)
                .ToArray();

            string searchQuery = String.Empty;

            // The loop only continues when the user switches between the simple and the advanced
            // dialog. Cancel, Tree and Ok all return, so each pass either ends the call or opens
            // the other kind of dialog over the same product list.
            while (true)
            {
                var result = advancedSearch
                    ? ShowPopupWithResult<ProductSearchResult>(new AdvancedProductSearchState(allProducts, productPriceProvider,
                        searchQuery, switchBetweenSearches, selectProductFunc))
                    : ShowPopupWithResult<ProductSearchResult>(new ProductSearchState(allProducts, productPriceProvider, needBarcodeProductSearch, selectProductFunc));

                // Defines how to continue search
                switch(result.DialogResult)
                {
                    // The dialog kind the user ended on is saved, so the next search opens the
                    // same one.
                    case ProductSearchDialogResult.Cancel:
                        Services.Config.UseAdvancedProductSearchDialog = advancedSearch;
                        return null;

                    // Asking for the product tree sets the config to show the tree view and to
                    // open the simple dialog next time. It returns null like Cancel, so callers
                    // cannot tell the two apart by the return value.
                    case ProductSearchDialogResult.Tree:
                        Services.Config.ShowProductSearchView = true;
                        Services.Config.UseAdvancedProductSearchDialog = false;
                        return null;

                    case ProductSearchDialogResult.Ok:
                        Services.Config.UseAdvancedProductSearchDialog = advancedSearch;
                        return result.ProductInfo;

                    // Leaving the simple dialog opens the advanced one, and the text already typed
                    // is carried over as its starting query.
                    case ProductSearchDialogResult.Simple:
                        searchQuery = result.Query;
                        advancedSearch = true;
                        break;

                    // Leaving the advanced dialog opens the simple one. searchQuery is not
                    // cleared, so a later switch back to advanced starts from the text returned on
                    // that later switch.
                    case ProductSearchDialogResult.Advanced:
                        advancedSearch = false;
                        break;

                    // Any dialog result outside the five known values ends the search with an
                    // exception rather than looping again.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Показывает диалог поиска карты клиента.
        /// Если карт несколько, то выбирается с наибольшей суммой.
        /// </summary>
        /// <param name="cards">Карты клиентов.</param>
        /// <param name="searchAlgorithmFreezed">Алгоритм поиска.</param>
        /// <param name="getStringSearchDetailedInfo">Функция получения детальной информации о поиске.</param>
        /// <param name="excludeCustomerIds">Исключить данных клиентов из поиска</param>
        /// <returns>Информация о результате диалога.</returns>
        public SearchMatches<CustomerDiscountCard> ShowCustomerDiscountCardSearchPopup(
            IEnumerable<CustomerDiscountCard> cards,
            SearchAlgorithm<CustomerDiscountCard> searchAlgorithmFreezed,
            Func<StringSearchModel<CustomerDiscountCard>, string> getStringSearchDetailedInfo,
            Guid[] excludeCustomerIds)
        {
            // Customers whose ids are in excludeCustomerIds are handed to the state to be left out
            // of the card search.
            var state = new CustomerDiscountCardSearchState(cards, searchAlgorithmFreezed, getStringSearchDetailedInfo, excludeCustomerIds);

            return ShowPopupWithResult<Maybe<SearchMatches<CustomerDiscountCard>>>(state).GetValueOrDefault();
        }
        /// <summary>
        /// Показывает диалог поиска вида дисконтной карты.
        /// </summary>
        /// <param name="discountTypes">Виды дисконтных карт.</param>
        /// <param name="searchAlgorithmFreezed">Алгоритм поиска.</param>
        /// <param name="getStringSearchDetailedInfo">Функция получения детальной информации о поиске.</param>
        /// <returns>Информация о результате диалога.</returns>
        public SearchMatches<ICardDiscountType> ShowCardDiscountTypeSearchPopup(
            IEnumerable<ICardDiscountType> discountTypes,
            SearchAlgorithm<ICardDiscountType> searchAlgorithmFreezed,
            Func<StringSearchModel<ICardDiscountType>, string> getStringSearchDetailedInfo)
        {
            var state = new CardDiscountTypeSearchState(discountTypes, searchAlgorithmFreezed, getStringSearchDetailedInfo);

            return ShowPopupWithResult<Maybe<SearchMatches<ICardDiscountType>>>(state).GetValueOrDefault();
        }

        /// <summary>
        /// Показывает диалог поиска категории цен.
        /// </summary>
        /// <param name="priceCategories">Категории цен.</param>
        /// <param name="searchAlgorithmFreezed">Алгоритм поиска.</param>
        /// <param name="getStringSearchDetailedInfo">Функция получения детальной информации о поиске.</param>
        /// <returns>Информация о результате диалога.</returns>
        public SearchMatches<IClientPriceCategory> ShowPriceCategorySearchPopup(
            IEnumerable<IClientPriceCategory> priceCategories,
            SearchAlgorithm<IClientPriceCategory> searchAlgorithmFreezed,
            Func<StringSearchModel<IClientPriceCategory>, string> getStringSearchDetailedInfo)
        {
            var state = new PriceCategorySearchState(priceCategories, searchAlgorithmFreezed, getStringSearchDetailedInfo);

            return ShowPopupWithResult<Maybe<SearchMatches<IClientPriceCategory>>>(state).GetValueOrDefault();
        }
        #endregion
    }
}

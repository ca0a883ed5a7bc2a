using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using log4net;
using Brarovo.Common.Ui.ViewStateForwarding;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.PriceList;
using Brarovo.Data;
using Brarovo.Framework.Common;
using Brarovo.Front.Common;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Buttons;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ClientCardBinding;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Common;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.MultiProps;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Orders;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Main.MVC.States;
using Brarovo.Front.Main.MVC.States.SearchStates;
using Brarovo.Front.Model.General;
using Brarovo.Front.Model.Ui.Common.Interfaces;
using ButtonsScreenState = Brarovo.Front.Main.MVC.States.ButtonsScreenState;
using BaseWindow = Brarovo.Common.Ui.BaseWindow;

namespace Brarovo.Front.Main.MVC
{
    /// <summary>
    /// Менеджер для работы с Mvc
    /// </summary>
    public sealed partial class ViewManager : DependencyObject, IViewManager, Brarovo.Front.Common.Ui.MvcFramework.IViewManagerBase, Brarovo.Front.Common.MvcFramework.IViewManagerForApi
    {
        private ScreenState currentState;
        private readonly Stack<ScreenState> stateStack = new Stack<ScreenState>();
        private bool waitForLockUi;
        private readonly UIElement glassPane;
        private readonly UIElement transparentGlassPane;
        private bool isMessagesPopupOpen;
        private bool isChangePopupOpen;
        private bool isFrontStatusPopupOpen;
        private List<View> childrenToReset;
        private static bool touchResetErrorShown;
        private bool navigationInProcess;
        private bool suspendKeyPress;
        private const int ViewLevelsDelta = 10;
        private int viewLevelsIndex;
        private int usualPopupCount;
        private int progressBarCount;
        private readonly DispatcherTimer progressBarTimer;
        private View progressBarView;
        private IDisposable disposableProgressBar;

        /// <exception cref="ArgumentNullException"><paramref name="items"/> is <see langword="null"/>.</exception>
        private IChooserModel<T> GetChooserModel<T>(IEnumerable<T> items, Func<T, string> nameFunc)
        {
            // When a name function is given the factory builds the items itself from that
            // function.
            if (nameFunc != null)
                return ModelFactory.GetChooser<T>(items, nameFunc);
            else {
                // Without a name function the chooser is built empty and filled one item at a
                // time; items is enumerated here, so a null items throws at this line, not at the
                // factory call.
                var model = ModelFactory.GetChooser<T>(null);
                items.ForEach(item => model.AddItem(item));
                return model;
            }
        }

        /// <summary>
        /// Показать попап выбора элемента из списка
        /// <summary>
        /// <typeparam name="TObj"> Тип элементов
        /// <param name="model"> Модель попапа
        /// <param name="title"> Загаловок
        /// <param name="help"> Текст подсказки
        /// <returns> Выбранный элемент где None - кнопка закрыть
        public Maybe<TObj> ShowChooserPopup<TObj>(IChooserModel<TObj> model, string title, object help = null)
        {
            model.Title = title;
            model.HelpMessage = help;
            // Every popup is logged with its title, its items, any help text and any custom close
            // button text, so the choice can be traced later.
            Log.Info($"Title: \"{model.Title}\"" +
                     (model.Items.Count > 0 ? $" Items: {string.Join(",", model.Items.Select(item => item.GetInfoForLog()))}" : string.Empty) +
                     (model.HelpMessage != null ? string.Format(" HelpMessage: {0}", model.HelpMessage) : string.Empty) +
                     (!String.IsNullOrWhiteSpace(model.CloseButtonText) ? $" CloseButtonText: \"{model.CloseButtonText}\"" : String.Empty));

            // Blocks until the popup closes; the result is an empty Maybe when the close button
            // was pressed.
            var popupResult = ShowPopupWithResult(new ChooserScreenState<TObj>(model));
            // Every outcome is logged, including the close button, which appears as null.
            Log.Info($"DialogResult: {(popupResult.HasValue ? $"\"{popupResult.Value}\"" : "null")}");

            return popupResult;
        }

        /// <summary>
        /// Shows the chooser under the title the model already holds.
        /// </summary>
        public Maybe<TObj> ShowChooserPopup<TObj>(IChooserModel<TObj> model) => ShowChooserPopup(model, model.Title);

        /// <summary>
        /// Показать попап выбора множества элементов из списка
        /// <summary>
        /// <typeparam name="TObj"> Тип элементов
        /// <param name="model"> Модель попапа
        /// <param name="title"> Загаловок
        /// <param name="help"> Текст подсказки
        /// <returns> Выбранные элемент
        public IReadOnlyList<TObj> ShowMultipleChooserPopup<TObj>(IMultipleChooserModel<TObj> model, string title, object help)
        {
            model.Title = title;
            model.HelpMessage = help;
            // Multiple-choice items are logged by quoted Name, while the single chooser uses
            // GetInfoForLog.
            Log.Info($"Title: \"{model.Title}\"" +
                     (model.Items.Count > 0 ? $" Items: {string.Join(",", model.Items.Select(item => $"\"{item.Name}\""))}" : string.Empty) +
                     (model.HelpMessage != null ? string.Format(" HelpMessage: {0}", model.HelpMessage) : string.Empty) +
                     (!String.IsNullOrWhiteSpace(model.CloseButtonText) ? $" CloseButtonText: \"{model.CloseButtonText}\"" : String.Empty));

            var popupResult = ShowPopupWithResult(new MultipleChooserScreenState<TObj>(model));
            // A null result is logged apart from an empty selection, and is returned as is, so
            // callers must handle both.
            if (popupResult == null)
                Log.Info("DialogResult: null");
            else
                Log.Info($"DialogResult: {(popupResult.Count > 0 ? popupResult.Select(item => item.ToString()).Join(", ") : "Empty")}");

            return popupResult;
        }

        /// <summary>
        /// Only reference types are allowed here; the initial search text is empty.
        /// </summary>
        public ChooserSearchResult<TObj> ShowChooserWithSearchPopup<TObj>(IReadOnlyCollection<TObj> items, Func<TObj, string> selector, string title) where TObj : class
            => ShowPopupWithResult(new ChooserScreenWithSearchState<TObj>(items, selector, string.Empty, title, true));

        /// <summary>
        /// Показать попап выбора элемента из списка
        /// <summary>
        /// <typeparam name="TObj"> Тип элементов
        /// <param name="help"> Текст подсказки
        /// <returns> Выбранный элемент где None - кнопка закрыть
        public Maybe<TObj> ShowChooserPopup<TObj>(IEnumerable<TObj> items, Func<TObj, string> nameFunc, string title, object help = null)
        {
            return ShowChooserPopup(items, Maybe<TObj>.Empty, nameFunc, title, help);
        }

        /// <summary>
        /// Показать попап выбора элемента из списка
        /// <summary>
        /// <typeparam name="TObj"> Тип элементов
        /// <param name="help"> Текст подсказки
        /// <returns> Выбранный элемент где None - кнопка закрыть
        /// <exception cref="ArgumentNullException"><paramref name="items"/> is <see langword="null"/>.</exception>
        public Maybe<TObj> ShowChooserPopup<TObj>(IEnumerable<TObj> items, Maybe<TObj> selectedItem, Func<TObj, string> nameFunc, string title, object help)
        {
            if (items == null)
                throw new ArgumentNullException("items");
            // The model is disposed when the popup returns; the result is taken out before that.
            using (var model = GetChooserModel(items, nameFunc))
            {
                if (selectedItem.HasValue)
                    model.SelectedItem = model.Items.FirstOrDefault(i => i.Object.Equals(selectedItem.Value));
                return ShowChooserPopup(model, title, help);
            }
        }

        /// <summary>
        /// Показать попап выбора элемента из списка
        /// <summary>
        /// <param name="buttons"> Список кнопок 
        /// <param name="clickAction"> Обработчик кнопин
        /// <param name="title"> Загаловок
        /// <param name="help"> Текст подсказки
        /// <exception cref="ArgumentNullException"><paramref name="buttons"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="clickAction"/> is <see langword="null"/>.</exception>
        public void ShowButtonsPopup(IEnumerable<ButtonBase> buttons, Action<ButtonBase> clickAction, string title)
        {
            // Both arguments are checked before the model is built, so nothing is shown on bad
            // input.
            if (buttons == null)
                throw new ArgumentNullException("buttons");
            if (clickAction == null)
                throw new ArgumentNullException("clickAction");
            using (var model = ModelFactory.GetButtons(buttons))
            {
                model.Title = title;
                // Clicks go to clickAction while the popup is open; the model is disposed only
                // after the popup closes.
                ShowPopup(new ButtonsScreenState(model, clickAction));
            }
        }

        /// <summary>
        /// Показать попап выбора плагина
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="items"/> is <see langword="null"/>.</exception>
        public string ShowPluginChooserPopup(IList<string> items, string title, string selectedItem, int maxColumns, string closeBtnText)
        {
            if (items == null)
                throw new ArgumentNullException("items");

            // items doubles as its own captions, since the name function is the identity;
            // maxColumns sets the layout.
            using (var model = ModelFactory.GetChooser(items, i => i, maxColumns))
            {
                model.Title = title;
                // A null closeBtnText keeps the model's default close caption.
                if (closeBtnText != null)
                    model.CloseButtonText = closeBtnText;

                if (selectedItem != null)
                    model.SelectedItem = model.Items.FirstOrDefault(i => i.Object.Equals(selectedItem));
                var state = new ChooserScreenState<string>(model);
                var result = ShowPopupWithResult(state);
                // Closing without a pick gives null, the default for string.
                return result.GetValueOrDefault();
            }
        }


        /// <summary>
        /// Показать попап выбора элемента из списка
        /// <summary>
        /// <typeparam name="TObj"> Тип элементов
        /// <returns> Выбранный элемент где None - кнопка закрыть
        /// <exception cref="ArgumentNullException"><paramref name="items"/> is <see langword="null"/>.</exception>
        public Maybe<TObj> ShowChooserPopup<TObj>(IEnumerable<TObj> items, string title)
        {
            // Passing no name function makes the model add the items itself.
            return ShowChooserPopup(items, null, title, null);
        }

        /// <summary>
        /// Показать попап выбора прайс-листа
        /// </summary>
        /// <param name="documents">Список документов для выбора</param>
        /// <param name="selectedDocument">Выбранный документ</param>
        /// <param name="priceCategory">Фильтрация цен по ценовой категории</param>
        /// <param name="product">Фильтрация цен по продукту. Может быть null если продукт не выбран</param>
        /// <param name="productSize">Фильтрация цен по варианту (размеру) блюда. Опционально.</param>
        /// <returns>Кортеж из выбранного прайс-листа и сотрудника, подтвердившего выбор или null если ничего не было выбрано</returns>
        /// <exception cref="ArgumentNullException"><paramref name="documents"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException"><paramref name="documents"/> is empty.</exception>
        public Pair<IBasePriceListDocument, IUser>? ShowPriceListDocumentChooserPopup(IList<IBasePriceListDocument> documents, IBasePriceListDocument selectedDocument, IClientPriceCategory priceCategory, IProduct product, IProductSize productSize)
        {
            if (documents == null)
                throw new ArgumentNullException("documents");
            // An empty list is rejected up front, so the popup never opens with nothing to pick.
            if (documents.Count == 0)
                throw new ArgumentException("documents is empty");

            using (IChooserModel<IBasePriceListDocument> model = ModelFactory.GetChooser(documents, document => GetPriceListDocumentName(document, priceCategory, product, productSize)))
            {
                model.Title = CommonUILocalResources.ChoosePriceListDocument;
                if (selectedDocument != null)
                    model.SelectedItem = model.Items.FirstOrDefault(i => ReferenceEquals(i.Object, selectedDocument));

                return ShowPopupWithResult(new PriceListDocumentChooserState(model));
            }
        }

        private static string GetPriceListDocumentName(IBasePriceListDocument priceListDocument, IClientPriceCategory priceCategory, IProduct product, IProductSize productSize)
        {
            // Called once per document while building the chooser, so one null entry in documents
            // fails the whole popup.
            if (priceListDocument == null)
                throw new ArgumentNullException("priceListDocument");

            // Without a product there is no price to show, so only the document name is used.
            if (product == null)
                return priceListDocument.Name;

            // With a product the caption also shows its price in this document; only an
            // IPriceListDocument passes its Id, any other document type asks for the price with a
            // null document id.
            return string.Format(CommonUILocalResources.PriceListDocumentNameFormat, priceListDocument.Name, Brarovo.Framework.Common.Currency.CurrencyHelper.MoneyToString(Services.PriceList.GetPrice(product, productSize, priceCategory, priceListDocument is IPriceListDocument pld ? pld.Id : (Guid?)null)));
        }

        /// <summary>
        /// Отобразить попап для редактирования строкового свойства
        /// </summary>
        /// <param name="model">Модель, содержащая строковое свойство и его значения</param>
        /// <param name="validator">Функция валидации значений. Возвращает true если значение прошло проверку.</param>
        /// <param name="normalizator">Функция приведения значений в нормальный вид. Принимает и возвращает строку.</param>
        /// <returns>Результат редактирования свойств или null если пользователь отменил редактирование</returns>
        public IList<ICustomerMultiPropertyValueEditModel> ShowMultiPropertyEditPopup(IStringListEditModel model, Func<string, bool> validator, Func<string, string> normalizator)
        {
            MultiPropertiesEditState state = new MultiPropertiesEditState(model, validator, normalizator);
            ShowPopup(state);

            // Result is false when the staff member cancelled, and then null is returned instead
            // of the edited values.
            if (!state.Result)
                return null;

            // Values are copied into a new list after the popup closes, so the caller gets a
            // snapshot that later edits to the model do not change.
            return model.Values.ToList();
        }

        public ReserveCancelCause? ShowReserveCancelCausePopup(bool isBanquet)
        {
            // The cause list is fixed; labels come from the localization resources, so only the
            // causes below can be returned, or null when the popup is closed.
            using (var model = ModelFactory.GetChooser((IEnumerable<IButtonItemModel<ReserveCancelCause?>>)null)
                        .AddItem(ReserveCancelCause.GuestNotArrived, null, true, BrdLocalResources.GuestNotArrived)
                        .AddItem(ReserveCancelCause.GuestRefused, null, true, BrdLocalResources.GuestRefused)
                        .AddItem(ReserveCancelCause.Other, null, true, BrdLocalResources.OtherReserveCancelCause))
                return ShowChooserPopup(model, isBanquet ? BrdLocalResources.DeleteBanquetTitle : BrdLocalResources.DeleteReserveTitle, isBanquet ? BrdLocalResources.DeleteBanquetHelpMessage : BrdLocalResources.DeleteReserveHelpMessage).GetValueOrDefault();
        }

        public ReserveCancelCause? ShowBanquetCancelCauseOnEmptyOrderPopup(string help, bool isBanquet)
        {
            // The items carry bool?, so that closing the popup can be told apart from either
            // answer.
            using (var model = ModelFactory.GetChooser((IEnumerable<IButtonItemModel<bool?>>)null)
                        .AddItem(true, null, true, string.Format(CommonUILocalResources.ChooserItemComment, isBanquet ? BrdLocalResources.CloseBanquet : BrdLocalResources.CloseReserve, BrdLocalResources.GuestComesAction))
                        .AddItem(false, null, true, string.Format(CommonUILocalResources.ChooserItemComment, isBanquet ? BrdLocalResources.CancelBanquet : BrdLocalResources.CancelReserve, BrdLocalResources.ChooseCancelCause)))
            {
                var closeBanquet = ShowChooserPopup(model, isBanquet ? BrdLocalResources.Banquet : BrdLocalResources.Reserve, help).GetValueOrDefault();
                // Maps the two-button answer to a cause: true (close, the guest has come) gives
                // ReserveCancelCause.None; false opens the cause chooser, which can itself return
                // null; closing this popup returns null.
                return closeBanquet.HasValue ? closeBanquet.Value ? ReserveCancelCause.None : ShowReserveCancelCausePopup(isBanquet) : (ReserveCancelCause?)null;
            }
        }

        /// <summary>
        /// Плагин спрашивает об отмене доставки
        /// Отмена выполняется если не null
        /// <summary>
        /// <returns> null если отмену доставки выполнять не нужно
        public ICancelCauseChooseModel ShowDeliveryCancelCausePopup()
        {
            var cancelModel = ModelFactory.GetOrderCancelCauseChoose();
            ShowPopup(new CancelCauseChooseState(cancelModel));
            // The model's Result flags a confirmed choice; on cancel null is returned and the
            // caller must not cancel the delivery.
            return cancelModel.Result ? cancelModel : null;
        }

        /// <summary>
        /// Показывает окаошко открытых заказов для выбора
        /// Если вернулся null то нужно проассциировать с новым заказом
        /// <summary>
        /// <param name="boundOrders"> Доступные открытые заказы
        /// <returns> Заказ 
        /// <exception cref="ArgumentNullException"><paramref name="boundOrders"/> is <see langword="null"/>.</exception>
        public IOpenedOrderInfoModel ShowOpenOrderSelectPopup(IEnumerable<IOpenedOrderInfoModel> boundOrders)
        {
            if (boundOrders == null)
                throw new ArgumentNullException("boundOrders");
            var model = ModelFactory.GetOpenOrderSelect(boundOrders);
            // ShowPopup returns false on cancel, which gives null; per the summary, null also
            // means the caller binds to a new order.
            return ShowPopup(new OpenOrderSelectState(model)) ? model.Result : null;
        }
        public Maybe<IOrderType> ShowOrderTypeSelectPopup(IReadOnlyCollection<IOrderType> availableOrderTypes, IOrderType currentOrderType = null)
        {
            if (availableOrderTypes == null)
                throw new ArgumentNullException("availableOrderTypes");

            // With no order types to offer no popup is shown, and the current type is returned as
            // the choice, or Maybe over null when none was given.
            if (availableOrderTypes.IsEmpty())
                return new Maybe<IOrderType>(currentOrderType);

            using (var model = ModelFactory.GetChooser((IEnumerable<IButtonItemModel<IOrderType>>)null))
            {
                foreach (var orderType in availableOrderTypes)
                {
                    model.AddItem(orderType, name: orderType.Name);
                }

                // SingleOrDefault matches by reference, so a current order type not in the list
                // leaves nothing selected, and a null current type never matches since added items
                // come from the non-null list; it throws if the same instance was added twice.
                model.SelectedItem = model.Items.SingleOrDefault(item => ReferenceEquals(item.Object, currentOrderType));
                return ShowChooserPopup(model, OrderScreenLocalResources.OrderTypeSelectionPopupTitle);
            }
        }
    }
}

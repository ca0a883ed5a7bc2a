/*
 * Opens modal popups for payments, prepays, donations, numeric and text input, table selection and
 * choosing among cash registers, drawers, taxation systems and payment types, and hands the user's
 * answer back to the caller. Most methods check their arguments, build a screen state, sometimes
 * around a model taken from ModelFactory, and pass it to ShowPopup or ShowPopupWithResult. Some
 * methods call ShowPopup and then read the answer from the state or model, so they depend on that
 * call returning only after the popup closes. The choosers skip the popup entirely when there are
 * no options or only one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Brarovo.CashServer.Services.Api;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.BraratroCard51;
using Brarovo.CashServer.Services.Data.BraratroCard51.Contracts;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.CashServer.Services.EntityBuilders.Orders;
using Brarovo.Data;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.MessageBox;
using Brarovo.Front.Common.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Settings;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Payment;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Settings;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Settings.CustomReports;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Localization;
using Resources = Brarovo.Front.Localization.Resources;
using Brarovo.Front.Main.MVC.States;
using Brarovo.Front.Main.MVC.States.BraratroCard51;
using Brarovo.Front.Main.MVC.States.Prepay;

namespace Brarovo.Front.Main.MVC
{
	public sealed partial class ViewManager : DependencyObject, IViewManager
	{
		#region BraratroCard5

		#region Popup states

		/// <summary>
		/// Rejects a null certificate before any state is built, so the popup never opens without
		/// data to show.
		/// </summary>
		public void ShowBraratroCard51CertificateInfo(CertificateInfo certificateInfo)
		{
			if (certificateInfo == null)
				throw new ArgumentNullException("certificateInfo");

			ShowPopup(new BraratroCardCertificateInfoState(certificateInfo));
		}

		public void ShowBraratroCard5Diagnostics(BraratroCard5PosState posState)
		{
			if (posState == null)
				throw new ArgumentNullException("posState");

			ShowPopup(new BraratroCard5DiagnosticsState(posState));
		}


		/// <summary>
		/// The arguments go to the state unchecked, and the nullable sum it produces is returned
		/// unchanged.
		/// </summary>
		public decimal? ShowBraratroCard51PaymentPopup(decimal maxPaymentSum, decimal initialSum, decimal? bonusesSum, bool setExactSum)
		{
			var braratroCard51PaymentState = new BraratroCard51PaymentState(maxPaymentSum, initialSum, bonusesSum, setExactSum);
			return ShowPopupWithResult(braratroCard51PaymentState);
		}

		public void ShowBraratroCard5CertificateActivationPopup(IBaseOrder order, AuthorizationData authData = null)
		{
			ShowPopup(new BraratroCard5CertificateActivationState(order, authData));
		}

		public string ShowBraratroCard5BindCertificatePopup()
		{
			return ShowPopupWithResult(new BraratroCard5BindCertificateState());
		}

		/// <summary>
		/// The phone number, code and initial timeout in seconds go to the verification state as
		/// given, and its boolean result is returned directly.
		/// </summary>
		public bool ShowBraratroCard5CustomerVerificationPopup(IBaseOrder order, string phoneNumber, string verificationCode, int initialTimeoutSec)
		{
			return ShowPopupWithResult(new BraratroCard5VerificationState(order, phoneNumber, verificationCode, initialTimeoutSec));
		}

		#endregion

		#endregion

		#region Prepay

		/// <summary>
		/// Only the order is required; cashRegister and token go to the prepay state as given, and
		/// guest prepays are hidden unless requested.
		/// </summary>
		public void ShowPrepayPopup(IBaseOrderBuilder order, ICashRegister cashRegister, ILockedObjectsToken token, bool showGuestPrepays = false)
		{
			if (order == null)
				throw new ArgumentNullException("order");
			ShowPopup(new PrepayScreenState(order, cashRegister, token, showGuestPrepays));
		}

		/// <summary>
		/// The result is a nullable pair of payment type and amount produced by the waiter-payment
		/// state.
		/// </summary>
		public Pair<IPaymentType, decimal>? ShowPayOnWaiterPopup(IBaseOrderBuilder order)
		{
			if (order == null)
				throw new ArgumentNullException("order");

			return ShowPopupWithResult(new PayOnWaiterScreenState(order));
		}

		/// <summary>
		/// Only the delivery is checked; every other argument, including a possibly null selected
		/// item, goes to the preliminary payment state, whose boolean result is returned.
		/// </summary>
		public bool ShowPreliminaryPaymentPopup(IDeliveryModel delivery, IPaymentItem selectedItem, ILockedObjectsToken token, DeliveryAdditionalPaymentData deliveryAdditionalPaymentData, ICashRegister cashRegister, OrganizationDetailsInfo organizationDetailsInfo, bool showGuestPrepays = false)
		{
			if (delivery == null)
				throw new ArgumentNullException("delivery");

			var preliminaryPaymentScreenState = new PreliminaryPaymentScreenState(delivery, selectedItem, token, deliveryAdditionalPaymentData, cashRegister, organizationDetailsInfo, showGuestPrepays);
			return ShowPopupWithResult(preliminaryPaymentScreenState);
		}

		#endregion

		#region Donation

		/// <summary>
		/// Both the order and the cash register must be non-null, but the lock token is passed on
		/// unchecked.
		/// </summary>
		public void ShowDonationPopup(IBaseOrderBuilder order, ICashRegister cashRegister, ILockedObjectsToken token)
		{
			if (order == null)
				throw new ArgumentNullException("order");

			if (cashRegister == null)
				throw new ArgumentNullException("cashRegister");

			ShowPopup(new DonationState(order, cashRegister, token));
		}

		#endregion

		#region Login

		public void ShowLoginPopup(ILoginModel loginModel)
		{
			ShowPopup(new LoginNumpadState(loginModel));
		}

		#endregion

		/// <summary>
		/// The return value of ShowPopupWithResult is not used; the entered code is read from the
		/// state's Result property after the popup returns.
		/// </summary>
		public string ShowServerConnectionCodePopup(IServerConnectionSettingsModel model)
		{
			var numpadState = new ServerConnectionCodeNumpadState(model);
			ShowPopupWithResult(numpadState);
			return numpadState.Result;
		}

		/// <summary>
		/// Shows the pay-in/out popup without a typed result and then reads the sum from
		/// screenState.Result. exactSum defaults to 0 and limitSum to 0m.
		/// </summary>
		public decimal? ShowPayInOutPopup(IPayInOutType payInOutType, ICafeSession cafeSession, IUser counteragent, bool needCounteragentApprove, bool isWaiterDebt = false, decimal exactSum = 0, string infoText = null, decimal? limitSum = 0m)
		{
			var screenState = new PayInOutState(payInOutType, cafeSession, counteragent, needCounteragentApprove, isWaiterDebt, exactSum, infoText, limitSum);
			ShowPopup(screenState);
			return screenState.Result;
		}

		/// <summary>
		/// Comment and CanCancel are set on the model before the state is created, so the popup
		/// starts with them. The model is returned only when its Result is true; otherwise the
		/// caller gets null.
		/// </summary>
		public IRemovalTypeChooseModel ShowRemovalTypeChoosePopup(bool anyItemsForPurchase, bool canCancel, string comment = null, bool isFastCancel = false, bool isWriteOffAvailable = true)
		{
			using (var model = ModelFactory.GetOrderItemsRemovalTypeChoose(anyItemsForPurchase, isFastCancel, isWriteOffAvailable))
			{
				model.Comment = comment;
				model.CanCancel = canCancel;

				ShowPopup(new RemovalTypeChooseState(model));
				return model.Result ? model : null;
			}
		}

		/// <summary>
		/// All five reference arguments are required. After the popup returns, the tuple is built
		/// from the model's Result, SelectedUser and the WriteoffType of SelectedWriteoffType, all
		/// read while the model is still inside its using block.
		/// </summary>
		public (bool Success, IUser User, WriteoffType WriteoffType) ShowWriteoffTypeChoosePopup(IRemovalTypeChooseModel removalTypeChooseModel, IReadOnlyCollection<IOrderItemModel> itemsForDelete, string userName, string title, Func<IUser, bool> condition)
		{
			if (removalTypeChooseModel == null)
				throw new ArgumentNullException("removalTypeChooseModel");

			if (itemsForDelete == null)
				throw new ArgumentNullException("itemsForDelete");

			if (userName == null)
				throw new ArgumentNullException("userName");

			if (title == null)
				throw new ArgumentNullException("title");

			if (condition == null)
				throw new ArgumentNullException("condition");

			using (var model = ModelFactory.GetOrderItemsWriteoffTypeChoose(removalTypeChooseModel, itemsForDelete, userName))
			{
				ShowPopup(new WriteoffTypeChooseState(model, title, condition));

				return (model.Result, model.SelectedUser, model.SelectedWriteoffType.WriteoffType);
			}
		}

		public decimal? ShowNumberReportSettingsPropertyEditPopup(INumberReportSettingsPropertyModel property)
		{
			return ShowPopupWithResult(new NumberReportSettingsPropertyEditState(property));
		}

		/// <summary>
		/// The maximum is 1000 guests, and minGuestCount becomes the lower bound with its own
		/// validation template.
		/// </summary>
		public int? ShowGuestCountPopup(int minGuestCount)
		{
			return ShowGenericCountPopup(1000, Resources.CommonUILocalResources.MaximumGuestCountMessageTemplate, minGuestCount, Resources.BrdLocalResources.GuestCountCannotBeMoreThanOrderGuestCountPattern, Resources.TableViewsLocalResources.GuestCountViewTitle);
		}

		/// <summary>
		/// Same as the table guest-count popup, but the maximum is 50 instead of 1000.
		/// </summary>
		public int? ShowDeliveryGuestCountPopup(int minGuestCount)
		{
			return ShowGenericCountPopup(50, Resources.CommonUILocalResources.MaximumGuestCountMessageTemplate, minGuestCount, Resources.BrdLocalResources.GuestCountCannotBeMoreThanOrderGuestCountPattern, Resources.TableViewsLocalResources.GuestCountViewTitle);
		}

		/// <summary>
		/// Has no lower bound and uses a maximum of 1000; additionalGuestPossible is passed through
		/// to the first screen of the two-step flow.
		/// </summary>
		public int? ShowGuestCountPopup(bool additionalGuestPossible)
		{
			return ShowGenericCountPopup(1000, Resources.CommonUILocalResources.MaximumGuestCountMessageTemplate, Resources.TableViewsLocalResources.GuestCountViewTitle, additionalGuestPossible);
		}

		/// <summary>
		/// Passes null for both the minimum and its message template, so only the upper bound is
		/// validated.
		/// </summary>
		public int? ShowGenericCountPopup(int? maxValue, string maxValidationContentTemplate, string title, bool additionalGuestPossible = false)
		{
			return ShowGenericCountPopup(maxValue, maxValidationContentTemplate, null, null, title, additionalGuestPossible);
		}

		/// <summary>
		/// The default maxValue of 9999999999999999999m is effectively unlimited, and defaultValue
		/// 0 sets the amount shown when the popup opens.
		/// </summary>
		public decimal? ShowMoneyPopup(string title, decimal minValue = 0, decimal maxValue = 9999999999999999999m, decimal defaultValue = 0, bool showCurrency = false)
		{
			return ShowPopupWithResult(new MoneyPopupState(title, minValue, maxValue, defaultValue, showCurrency));
		}

		/// <summary>
		/// Precision defaults to 9 and is passed to the state unchanged.
		/// </summary>
		public decimal? ShowDecimalPopup(string title, int precision = 9)
		{
			return ShowPopupWithResult(new DecimalPopupState(title, precision));
		}

		public string ShowDigitStringPopup(string title, int maxLength, string defaultValue = null)
		{
			return ShowPopupWithResult(new DigitStringPopupState(title, maxLength, defaultValue));
		}

		/// <summary>
		/// The plugin input state receives the card and number requirement flags and optional
		/// button texts; its IInputResult is returned directly.
		/// </summary>
		public IInputResult ShowPluginInputPopup(string title, bool cardRequired, bool numberRequired, int? initialValue, string okBtnText = null, string cancelBtnText = null)
		{
			var pluginInputState = new PluginInputState(title, cardRequired, numberRequired, initialValue, okBtnText, cancelBtnText);
			return ShowPopupWithResult(pluginInputState);
		}

		public IInputResult ShowExtendedNumericInputPopup(string title, string hint, Dictionary<InputTypes, string> inputTypeHints, bool enableCardSlider, DecimalInputDialogSettings decimalSettings = null, string okBtnText = null, string cancelBtnText = null)
		{
			var extendedNumericInputState = new ExtendedNumericInputState(title, hint, inputTypeHints, enableCardSlider, decimalSettings, okBtnText, cancelBtnText);
			return ShowPopupWithResult(extendedNumericInputState);
		}

		#region ShowGenericCountPopup implementation

		/// <summary>
		/// Runs up to two popups. The first is GuestCountScreenState; if it returns false, the
		/// result is null. If the user picked a value without asking for the numpad (ShowNumpad
		/// false), AmountSelected is returned. Otherwise the first model is disposed, a fresh model
		/// with the same limits is built, and the numpad popup decides the result. For example,
		/// picking 4 directly returns 4, while choosing the numpad and then cancelling returns
		/// null.
		/// </summary>
		private int? ShowGenericCountPopup(int? maxValue, string maxValueValidationContentTemplate, int? minValue, string minValueValidationContentTemplate, string title, bool additionalGuestPossible = false)
		{
			using (var model = ModelFactory.GetGenericNumpad(minValue, maxValue, minValueValidationContentTemplate, maxValueValidationContentTemplate, title))
			{
				var guestCountScreenState = new GuestCountScreenState(model, title, additionalGuestPossible);
				if (!ShowPopupWithResult(guestCountScreenState))
				{
					return null;
				}

				if (!model.ShowNumpad)
					return model.AmountSelected;
			}

			// The second model gets the same bounds and templates as the first, so the numpad
			// validates exactly the same range.
			using (var model = ModelFactory.GetGenericNumpad(minValue, maxValue, minValueValidationContentTemplate, maxValueValidationContentTemplate, title))
			{
				return ShowPopupWithResult(new GenericNumpadState(model, title)) ? model.AmountSelected : null;
			}
		}

		#endregion ShowGenericCountPopup implementation

		/// <summary>
		/// Uses the common minimum and maximum message templates, and allowZeroValue decides
		/// whether 0 passes validation. The result is null when the popup returns false.
		/// </summary>
		public int? ShowIntegerPopup(string title, int? maxValue, int? minValue, bool allowZeroValue = false)
		{
			using (var model = ModelFactory.GetGenericNumpad(minValue, maxValue, Resources.CommonUILocalResources.MinimumCommonCountMessageTemplate, Resources.CommonUILocalResources.MaximumCommonCountMessageTemplate, title, allowZeroValue))
			{
				return ShowPopupWithResult(new GenericNumpadState(model, title)) ? model.AmountSelected : null;
			}
		}

		public TableModelsList ShowOrderTableSelectionPopup(IOrderModel order)
		{
			return ShowPopupWithResult(new OrderTableSelectionScreenState(order));
		}

		public void ShowPrintDeliveryStickersSelectionPopup(IOrderModel order, ICookingOrderItem orderItem, int stickerNumber, int count)
		{
			ShowPopup(new PrintDeliveryStickersForRegularOrderAmountState(order, orderItem, stickerNumber, count));
		}

		#region Ui Plugin

		/// <summary>
		/// The selected quantities are read before the model is disposed at the end of the using
		/// block.
		/// </summary>
		public IReadOnlyCollection<int> ShowPluginQuantityChangerPopup(string title, string text, int minimalQuantity, int maximalQuantity, IReadOnlyCollection<(string Title, int MinimalQuantity, int MaximalQuantity, int Quantity)> items, string okBtnText = null, string cancelBtnText = null)
		{
			using (var model = ModelFactory.GetQuantityChanger(title, text, minimalQuantity, maximalQuantity, items, okBtnText, cancelBtnText))
			{
				return ShowPopupWithResult(new QuantityChangerState(model));
			}
		}

		#endregion Ui Plugin

		public DialogResult ShowGroupModifierEditorPopup(IOrderItemGroupModifierProxy groupModifier, IBarcodeProductSearchController barcodeProductSearchController)
		{
			var screenState = new GroupModifierEditorState(groupModifier, barcodeProductSearchController);
			return ShowPopupWithResult(screenState);
		}

		public (bool DefaultTime, TimeSpan Time)? ShowTimePopup(TimeSpan time, TimeSpan timeMin, TimeSpan timeMax, string title, bool resetOption, Func<ITimeSpanEditModel, ValidationResult> validator)
		{
			var timeState = new TimeState(title, time, timeMin, timeMax, resetOption, validator);
			return ShowPopupWithResult(timeState);
		}

		/// <summary>
		/// With no registers it returns null and with exactly one it returns that register, both
		/// without a popup. showAnyway forces the chooser even for a single register.
		/// </summary>
		public ICashRegister ChooseCashRegister(IReadOnlyCollection<ICashRegister> registers, bool showAnyway = false)
		{
			if (registers.Count == 0)
			{
				Log.Debug("No cash registers.");
				return null;
			}
			if (registers.Count == 1 && !showAnyway)
			{
				Log.Debug("One cash register.");
				return registers.First();
			}

			return ShowChooserPopup(registers, Resources.CommonUILocalResources.ChooseCashRegister).GetValueOrDefault();
		}

		/// <summary>
		/// Unlike ChooseCashRegister, an empty list shows an error naming cashRegister before
		/// returning null, and a single drawer is always returned without a popup.
		/// </summary>
		public ICashDrawerHolder ChooseCashDrawer(IReadOnlyCollection<ICashDrawerHolder> drawerHolders, ICashRegister cashRegister)
		{
			if (drawerHolders.Count == 0)
			{
				this.MessageBox.ShowError(string.Format(Resources.CommonLocalResources.NotFoundLinkUserWithCashDrawer, cashRegister));
				Log.Debug("No cash drawers.");
				return null;
			}
			if (drawerHolders.Count == 1)
			{
				Log.Debug("One cash drawer.");
				return drawerHolders.First();
			}

			return ShowChooserPopup(drawerHolders, Resources.CommonUILocalResources.ChooseCashDrawer).GetValueOrDefault();
		}

		/// <summary>
		/// Null input throws. An empty list shows an error and returns null, a single system is
		/// returned directly, and only two or more open the chooser.
		/// </summary>
		public TaxationSystem ChooseTaxationSystem(IReadOnlyCollection<TaxationSystem> taxationSystems)
		{
			if (taxationSystems == null)
			{
				throw new ArgumentNullException(nameof(taxationSystems));
			}

			if (taxationSystems.Count == 0)
			{
				this.MessageBox.ShowError(string.Format(Resources.CommonLocalResources.NotFoundTaxationSystems));
				Log.Debug("No taxation systems.");

				return null;
			}

			if (taxationSystems.Count == 1)
			{
				Log.Debug("One taxation system.");
				return taxationSystems.First();
			}

			return ShowChooserPopup(taxationSystems, Resources.CommonUILocalResources.ChooseTaxationSystem).GetValueOrDefault();
		}

		/// <summary>
		/// An empty list throws. When every payment type has the same runtime type, one flat
		/// chooser is shown. Otherwise types implementing ICreditPaymentType are grouped into one
		/// non-cash entry, and every other type gets its own entry. For example, cash plus two
		/// credit cards gives the list "cash" and "non-cash", and picking "non-cash" opens a second
		/// chooser with the two cards.
		/// </summary>
		public IPaymentType ChoosePaymentType(IReadOnlyCollection<IPaymentType> paymentTypes)
		{
			if (paymentTypes == null)
			{
				throw new ArgumentNullException(nameof(paymentTypes));
			}

			if (!paymentTypes.Any())
				throw new ArgumentException("PaymentTypes is empty", nameof(paymentTypes));

			// Compares runtime types with GetType, not the interfaces they implement, so two
			// instances of one class count as one type.
			if (paymentTypes.Select(paymentType => paymentType.GetType()).Distinct().Count() == 1)
			{
				return ShowChooserPopup(paymentTypes, Resources.CommonUILocalResources.ChoosePaymentType).GetValueOrDefault();
			}

			var (creditPaymentTypes, otherPaymentTypes) = paymentTypes.Split(paymentType => paymentType is ICreditPaymentType);
			var simplePaymentTypes = (from simplePaymentType in otherPaymentTypes
				select new PaymentSelectionInfo(simplePaymentType)).ToList();

			// The grouped entry is added only when at least one credit type exists, and it always
			// goes after the plain entries.
			if (creditPaymentTypes.Any())
				simplePaymentTypes.Add(new PaymentSelectionInfo(Resources.CommonUILocalResources.NonCashPaymentType, creditPaymentTypes.ToArray()));

			// Loops until a concrete type is chosen or the first chooser is cancelled; cancelling
			// the second chooser goes back to the first list.
			do
			{
				var paymentTypeInfo = ShowChooserPopup(simplePaymentTypes, Resources.CommonUILocalResources.ChoosePaymentType).GetValueOrDefault();

				if (paymentTypeInfo == null)
					return null;

				// An entry holding a single type, which includes a credit group of one, returns
				// that type without a second chooser.
				if (paymentTypeInfo.PaymentTypes.Length == 1)
					return paymentTypeInfo.PaymentTypes[0];

				var paymentType = ShowChooserPopup(paymentTypeInfo.PaymentTypes, Resources.CommonUILocalResources.ChoosePaymentType).GetValueOrDefault();
				//если нажали отмена - показываем снова выбор типа платежа (с другим отображением типов платежей)
				if (paymentType != null)
					return paymentType;
			} while (true);
		}

		/// <summary>
		/// Both arguments must be non-null and paymentTypes must not be empty; the state then
		/// returns the chosen payment types paired with their sums.
		/// </summary>
		public IReadOnlyCollection<(IPaymentType PaymentType, decimal Sum)> ShowSelectPaymentsPopup(IBaseOrder baseOrder,
			IReadOnlyCollection<IPaymentType> paymentTypes)
		{
			if (baseOrder == null)
				throw new ArgumentNullException(nameof(baseOrder));
			if (paymentTypes == null)
				throw new ArgumentNullException(nameof(paymentTypes));

			if (!paymentTypes.Any())
				throw new ArgumentException("PaymentTypes is empty", nameof(paymentTypes));

			return ShowPopupWithResult(new EditClosedOrderPaymentsPopupState(baseOrder, paymentTypes));
		}

		public TableModelsList ShowTableSelectionPopup(IEnumerable<ITableModel> preselectedTables)
		{
			return ShowPopupWithResult(new SectionSchemaModalScreenState(preselectedTables));
		}

		/// <summary>
		/// The reserves model comes from a ModelFactory property rather than a using block, so it
		/// is not disposed here. UpdateNearestReserves runs only after MinDate and Date are set, so
		/// it works from the requested day.
		/// </summary>
		public Pair<DateTime, TableModelsList>? ShowReservesSectionSchema(DateTime day, DateTime minDate, IEnumerable<ITableModel> preselectedTables)
		{
			var reservesSectionSchemaModel = ModelFactory.ReservesSectionSchema;
			reservesSectionSchemaModel.MinDate = minDate;
			reservesSectionSchemaModel.Date = day;
			reservesSectionSchemaModel.UpdateNearestReserves();
			return ShowPopupWithResult(new ReservesSectionSchemaState(reservesSectionSchemaModel, preselectedTables));
		}

		/// <summary>
		/// The value is read from InputValue before the model is disposed. The cast to decimal?
		/// lets the conditional return null when ShowAmountEditPopup reports false.
		/// </summary>
		public decimal? ShowSimpleAmountEditPopup(string title, string name, IMeasuringUnit measuringUnit, decimal initialAmount, decimal minAmount, decimal maxAmount, bool integralValuesOnly, string hint = null)
		{
			using (var model = ModelFactory.GetSimpleAmountEdit(title, name, measuringUnit, initialAmount, minAmount, maxAmount, integralValuesOnly, hint))
			{
				return ShowAmountEditPopup(model) ? (decimal?) model.InputValue.DecimalValue : null;
			}
		}
	}
}

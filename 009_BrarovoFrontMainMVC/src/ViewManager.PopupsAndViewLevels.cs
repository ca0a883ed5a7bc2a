/*
 * Shows popups and progress bars as modal layers over the main window, each running a nested
 * dispatcher frame that blocks the caller until it closes. Each layer raises viewLevelsIndex,
 * places a glass pane and then the layer's view above it by z-index, pushes a Popup onto
 * popupsStack and later undoes all of this in reverse. The top of popupsStack, or the current
 * screen when it is empty, receives key presses and input events. Progress bars start hidden
 * behind a transparent pane and are revealed by a timer, while the ExecuteWithProgressBar
 * overloads wrap delegates and tasks into a form the task-based overload accepts. The plugin menu
 * builds its chooser items from old-API pages and buttons and from API plugin buttons.
 */
#pragma warning disable 1591

namespace Brarovo.Front.Main.MVC
{
    using System;
    using System.Reactive;
    using System.Windows;
    using System.Windows.Input;

using Brarovo.CashServer.Services;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Threading;
using Brarovo.CashServer.Services.Api;
using Brarovo.CashServer.Services.Api.Buttons;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Exceptions;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.CashServer.Services.Helpers;
using Brarovo.Data;
using Brarovo.Framework.Common;
using Brarovo.Front.Common;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Controllers;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Extensions;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Main.MVC.States;
using Brarovo.Front.Views;
using Brarovo.Interfaces.Log.UserActions;
using Action = System.Action;

    /// <summary>
    /// Менеджер представлений
    /// </summary>
    public sealed partial class ViewManager : DependencyObject, IViewManager
    {
        /// <summary>
        /// Raised after the progress bar view is added (still collapsed) and its reveal timer
        /// started, before the nested frame runs.
        /// </summary>
        public event EventHandler ProgressbarShown;

        /// <summary>
        /// Raised when the progress bar's nested frame ends, before its view is collapsed and
        /// popped.
        /// </summary>
        public event EventHandler ProgressbarClosed;

        /// <summary>
        /// Raised after the popup view is added and visible, just before its nested frame starts.
        /// </summary>
        public event EventHandler<PopupChangedEventArgs> PopupShown;

        /// <summary>
        /// Raised when the popup's nested frame ends, while the view is still on screen and still
        /// on popupsStack.
        /// </summary>
        public event EventHandler<PopupChangedEventArgs> PopupClosed;

        /// <summary>
        /// Lazy iterator: yields every touch captured within the element first, then the primary
        /// mouse only when it has capture within the element and its left button is held.
        /// </summary>
        public static IEnumerable<InputDevice> GetInputDevicesCapturedWithin(DependencyObject element)
        {
            foreach (var touchDevice in GetTouchesCapturedWithin(element))
            {
                yield return touchDevice;
            }
            
            if (IsMouseCaptureWithin(element) && Mouse.LeftButton == MouseButtonState.Pressed)
            {
                yield return Mouse.PrimaryDevice;
            }
        }

        /// <summary>
        /// Dispatches on the three WPF element kinds that expose TouchesCapturedWithin; for any
        /// other DependencyObject it returns null.
        /// </summary>
        private static IEnumerable<TouchDevice> GetTouchesCapturedWithin(DependencyObject element)
        {
            switch (element)
            {
                case UIElement uiElement:
                    return uiElement.TouchesCapturedWithin;
                case UIElement3D uiElement3D:
                    return uiElement3D.TouchesCapturedWithin;
                case ContentElement contentElement:
                    return contentElement.TouchesCapturedWithin;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same dispatch as GetTouchesCapturedWithin; any other element type counts as having no
        /// mouse capture.
        /// </summary>
        private static bool IsMouseCaptureWithin(DependencyObject element)
        {
            switch (element)
            {
                case UIElement uiElement:
                    return uiElement.IsMouseCaptureWithin;
                case UIElement3D uiElement3D:
                    return uiElement3D.IsMouseCaptureWithin;
                case ContentElement contentElement:
                    return contentElement.IsMouseCaptureWithin;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Releases every touch captured within the main window by capturing to null. Failures are
        /// logged once only, because touchResetErrorShown stays set after the first warning.
        /// </summary>
        private static void ResetTouches()
        {
            try
            {
                foreach (var touchDevice in GetInputDevicesCapturedWithin(System.Windows.Application.Current.MainWindow).OfType<TouchDevice>())
                {
                    touchDevice.Capture(null);
                }
            }
            catch (Exception e)
            {
                if (!touchResetErrorShown)
                {
                    Log.Warn("Can't release touches.", e);
                    touchResetErrorShown = true;
                }
            }
        }

        /// <summary>
        /// Takes the state of the first element enumerated from popupsStack, which for a Stack is
        /// the last popup pushed, and falls back to currentState when no popup is open.
        /// </summary>
        private ViewState GetTopViewState()
        {
            return popupsStack.Select(popup => popup.State).FirstOrDefault<ViewState>() ?? currentState;
        }

        /// <summary>
        /// Input events always come from the topmost layer, so a popup's observer replaces the
        /// screen's for as long as it is open; with no state at all the empty observer is returned.
        /// </summary>
        public IInputObserver InputEvents => GetTopViewState()?.InputObserver ?? Brarovo.Front.Common.Ui.MvcFramework.InputEvents.Empty;

        /// <summary>
        /// Only the topmost layer sees key presses; screens under an open popup get none.
        /// </summary>
        private void HandleKeyPress(object sender, KeyEventArgs e)
        {
            if (suspendKeyPress)
            {
                return;
            }

            GetTopViewState()?.HandleKeyPress(e);
        }

        /// <summary>
        /// suspendKeyPress is a single bool, so disposing any handle returned here turns key
        /// handling back on even when another pause is still held.
        /// </summary>
        public IDisposable PauseKeyPress()
        {
            suspendKeyPress = true;
            return Disposable.Create(() => suspendKeyPress = false);
        }

        #region OldApi
        /// <summary>
        /// True when any registered old page matches its environment requirements, any API plugin
        /// menu button exists, or any old config button has been added.
        /// </summary>
        private bool HasOldPluginsConfigPages()
        {
            return oldPluginsConfigPages.Values.Any(info => info.Requirements.IsMatch()) || Services.ApiExtensions.PluginsMenuButtons.Any() || oldPluginsConfigButtons.Any();
        }

        /// <summary>
        /// Регистрирует страницу настроек плагина с требованиями к окружению
        /// </summary>
        public void RegisterPluginScreen<TScreenState>(string pluginName, PluginConfigPageRequirements requirements = PluginConfigPageRequirements.All)
            where TScreenState : ScreenState, new()
        {
            // Stores a factory rather than an instance, so every navigation to the page gets a
            // fresh TScreenState.
            oldPluginsConfigPages.Add(pluginName, new OldPluginConfigPageInfo(() => new TScreenState(), requirements));
        }

        /// <summary>
        /// Добавляет в системное меню плагинов кнопку, название которой задаётся аргументом caption,
        /// а при нажатии на которую вызывается делегат action.
        /// </summary>
        public IDisposable AddPluginConfigButton(string caption, Action action)
        {
            if (caption == null)
                throw new ArgumentNullException(nameof(caption));
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            // The info object is the identity used for removal, so adding the same caption twice
            // creates two entries, each removed only by its own handle.
            var info = new OldPluginConfigButtonInfo(caption, action);
            lock (Sync)
            {
                oldPluginsConfigButtons.Add(info);
            }

            // Disposing the returned handle removes exactly this button, under the same Sync lock
            // used when adding it.
            return Disposable.Create(() =>
            {
                lock (Sync)
                {
                    oldPluginsConfigButtons.Remove(info);
                }
            });
        }
        #endregion

        /// <summary>
        /// Отображение списка плагинов, включая плагины, написанные на старом API.
        /// </summary>
        public void SelectPluginConfigPage()
        {
            // Rights of the logged-in user are checked first; the credential prompt appears only
            // when both are missing.
            var showAdminPlugins = PermissionChecker.UserAllowed(Permission.SHOW_ADMIN_PLUGINS);
            var showUserPlugins = PermissionChecker.UserAllowed(Permission.SHOW_USER_PLUGINS);

            if (!showAdminPlugins && !showUserPlugins)
            {
                // Asks for a user holding either permission; a null result means the prompt was
                // cancelled and no menu is shown.
                var authData = MessageBox.ShowCheckPermissions(
                    new[] { Permission.SHOW_ADMIN_PLUGINS, Permission.SHOW_USER_PLUGINS },
                    CashPageLocalResources.ViewTheListOfSystemOrUserPlugins);

                if (authData == null)
                    return;

                // From here on, the authenticated user's rights decide which sections appear, not
                // the logged-in user's.
                showAdminPlugins = authData.User.Allowed(Permission.SHOW_ADMIN_PLUGINS);
                showUserPlugins = authData.User.Allowed(Permission.SHOW_USER_PLUGINS);
            }

            // Items are appended in groups: matching old pages sorted by name, then old buttons
            // sorted by caption (both admin-only), then API plugin buttons sorted by caption
            // (user).
            var items = new List<ValueTuple<string, Action>>();

            if (showAdminPlugins)
            {
                items.AddRange(from pair in oldPluginsConfigPages where pair.Value.Requirements.IsMatch() 
                        orderby pair.Key
                        select new ValueTuple<string, Action>(pair.Key, () =>
                                {
                                    // The page entry is looked up again by key at click time, and
                                    // a new state is created and passed to Navigate.
                                    Navigate(oldPluginsConfigPages[pair.Key].CreatePageState(), true);
                                }));

                items.AddRange(
                    from pair in oldPluginsConfigButtons
                    orderby pair.Caption
                    select new ValueTuple<string, Action>(pair.Caption, () =>
                        {
                            // Goes through the Action overload of ExecuteWithProgressBar, so the
                            // plugin action runs on a thread-pool task while the progress bar
                            // blocks the UI.
                            ExecuteWithProgressBar(() => pair.Action(), AdditionalOperationsLocalResources.PerformPluginAction);
                        }));    
                    
                
            }
            
            if (showUserPlugins)
            {
                items.AddRange(
                    from pair in Services.ApiExtensions.PluginsMenuButtons
                    orderby pair.Caption
                    select new ValueTuple<string, Action>(pair.Caption, () =>
            {
                IScreenToNavigate screen = null;

                // A SilentBrarovoException is swallowed without a message and other
                // BrarovoExceptions are reported; in both cases screen stays null and
                // TryNavigateTo is still called.
                try
                {
                    // The Func<Action<string>, TResult> overload hands OnClick a callback that
                    // pushes progress text to the bar through a Subject.
                    screen = ExecuteWithProgressBar(
                        changeMessage => pair.OnClick(Unit.Default, changeMessage),
                        AdditionalOperationsLocalResources.PerformPluginAction);
                }
                catch (SilentBrarovoException)
                {
                }
                catch (BrarovoException e)
                {
                    MessageBox.ShowError(e.Message);
                }

                TryNavigateTo(screen);
            }));
            }

            // The chooser shows Item1 as the caption; an empty result means the user closed it
            // without choosing.
            var chosenItem = this.ShowChooserPopup(items, p => p.Item1, CashPageLocalResources.Plugins);
            if (chosenItem.IsEmpty)
            {
                return;
            }

            try
            {
                // Any exception escaping the chosen item is logged as a warning and not passed to
                // the caller.
                chosenItem.Value.Item2();
            }
            catch (Exception e)
            {
                Log.Warn(e);
            }
        }

        /// <summary>
        /// Casts the application's main window to IMainWindow, so a main window of another type
        /// throws InvalidCastException here.
        /// </summary>
        private static Panel MainPanel => ((IMainWindow)System.Windows.Application.Current.MainWindow).MainPanel;

        public bool ShowPopup(PopupState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException(nameof(state));
            }

            return ShowPopupCore(state);
        }

        public TResult ShowPopupWithResult<TResult>( PopupState<TResult> state )
        {
            if ( state == null )
            {
                throw new ArgumentNullException( nameof( state ) );
            }

            return ShowPopupWithResultCore( state );
        }

        /// <summary>
        /// Returns default(TResult) when the popup is refused at shutdown or by BeforeEnter;
        /// otherwise returns state.Result after Exit has run.
        /// </summary>
        private TResult ShowPopupWithResultCore<TResult>( PopupState<TResult> state )
        {
            if (!ShowPopupCore(state))
            {
                return default(TResult);
            }

            return state.Result;
        }

        private bool ShowPopupCore(PopupState state)
        {
            // Must run on the UI thread, because it pushes a dispatcher frame and changes visual
            // elements.
            UiDispatcher.VerifyAccess();

            if (state == null)
            {
                throw new ArgumentNullException(nameof(state));
            }

            if (this.currentState == null)
            {
                throw new InvalidOperationException("CurrentState cannot be null");
            }

            // While the current screen is exactly ShutdownScreenState, only states with
            // CanShowAtShutdown are shown; the rest return false.
            if (!CheckIfShutdownState(state))
            {
                return false;
            }

            // Runs before the using block, so the matching HideGlassPanesIfRequired still undoes
            // the level increase when BeforeEnter refuses.
            ShowPane(glassPane);

            // Disposal runs in reverse order: the state first, then usualPopupCount is
            // decremented, then glass panes are updated, then external UI operations resume. The
            // count is therefore already lowered when HideGlassPanesIfRequired reads it.
            using (currentState.ExternalUiOperations?.SuspendExternalUiOperation() ?? Disposable.Empty)
            using (Disposable.Create(HideGlassPanesIfRequired))
            using (Disposable.Create(() => usualPopupCount--))
            using (state)
            {
                // Incremented inside the using block, so the decrement registered above always
                // balances it.
                usualPopupCount++;

                if (!state.BeforeEnter())
                {
                    return false;
                }

                // The Popup is given the frame, and PushFrame pumps messages in a nested loop
                // until that frame stops, so this method blocks while the UI stays responsive.
                var frame = new DispatcherFrame();
                var popup = new Popup(state, frame);
                var view = state.Enter(popup);
                // Pushed after Enter so that, from here on, GetTopViewState routes input and key
                // presses to this popup.
                popupsStack.Push(popup);

                // Executing the view's exit command closes the popup with the command parameter,
                // which later reaches state.Exit as popup.Result.
                ExecutedRoutedEventHandler handler =
                    ( _, args ) => { popup.Close(args.Parameter); };
                view.ExitCommandBinding.Executed += handler;

                // Ordinary popups are visible at once, unlike progress bars, which start
                // collapsed.
                AddView(view, Visibility.Visible);

                OnPopupShown(new PopupChangedEventArgs(state, view));
                // Popups opened inside this loop nest their own frames and must finish first, so
                // layers unwind in LIFO order.
                Dispatcher.PushFrame(frame);
                OnPopupClosed(new PopupChangedEventArgs(state, view));

                TryCompleteLockUI();

                RemoveView(view);
                // Detached so that a view reused by a later Enter does not keep a handler that
                // closes this old popup.
                view.ExitCommandBinding.Executed -= handler;

                // Popped before Exit so the state's exit logic already sees the layer below as the
                // top.
                popupsStack.Pop();
                state.Exit(popup.Result);
            }

            return true;
        }

        /// <summary>
        /// Mirrors ShowPopupWithResultCore for progress bars, returning default(TResult) when the
        /// bar is refused.
        /// </summary>
        private TResult ShowProgressBarWithResult<TResult>(ProgressBarState<TResult> state)
        {
            if (state == null)
            {
                throw new ArgumentNullException(nameof(state));
            }

            if (!ShowProgressBarCore(state))
            {
                return default(TResult);
            }

            return state.Result;
        }

        private bool ShowProgressBarCore<TResult>(ProgressBarState<TResult> state)
        {
            UiDispatcher.VerifyAccess();

            if (state == null)
            {
                throw new ArgumentNullException(nameof(state));
            }

            if (this.currentState == null)
            {
                throw new InvalidOperationException("CurrentState cannot be null");
            }

            if (!CheckIfShutdownState(state))
            {
                return false;
            }

            // An outer progress bar still waiting for its reveal timer is shown now, so it cannot
            // stay hidden under the new one; this also stops the timer, which is restarted below.
            ShowProgressBarIfNeeded();

            // Runs before ShowPane moves the transparent pane, so any dimming already shown
            // follows the transparent pane's previous level.
            BringGlassPaneToFront();
            // The transparent pane blocks input at once without dimming anything until the bar is
            // revealed.
            ShowPane(transparentGlassPane);

            using (currentState.ExternalUiOperations?.SuspendExternalUiOperation() ?? Disposable.Empty)
            using (Disposable.Create(HideGlassPanesIfRequired))
            using (Disposable.Create(() => progressBarCount--))
            using (state)
            {
                // Counted separately from usual popups so HideGlassPanesIfRequired can decide each
                // pane's visibility on its own.
                progressBarCount++;

                if (!state.BeforeEnter())
                {
                    return false;
                }

                var frame = new DispatcherFrame();
                var popup = new Popup(state, frame);
                var view = state.Enter(popup);
                popupsStack.Push(popup);

                ExecutedRoutedEventHandler handler =
                    ( _, args ) => { popup.Close(args.Parameter); };
                view.ExitCommandBinding.Executed += handler;

                // Added collapsed; short operations may finish before the timer ticks, so the bar
                // never flashes.
                AddView(view, Visibility.Collapsed);

                // Marks this view as waiting to be revealed; ShowProgressBarIfNeeded shows it on
                // the timer tick.
                progressBarView = view;
                progressBarTimer.Start();
                OnProgressbarShown();

                Dispatcher.PushFrame(frame);
                OnProgressbarClosed();

                TryCompleteLockUI();

                RemoveView(view);

                // Cleared so a later tick cannot reveal a view that has already been removed.
                progressBarView = null;
                progressBarTimer.Stop();
                view.ExitCommandBinding.Executed -= handler;
                popupsStack.Pop();
                state.Exit(popup.Result);
            }

            return true;
        }

        /// <summary>
        /// If the transparent pane is above the dimming pane, lifts the dimming pane to the same
        /// z-index and shows it, so dimming follows the top progress level.
        /// </summary>
        private void BringGlassPaneToFront()
        {
            int transparentIndex = Panel.GetZIndex(transparentGlassPane);
            
            if (transparentIndex > Panel.GetZIndex(glassPane))
            {
                ShowGlassPane(transparentIndex);
            }
        }

        /// <summary>
        /// Compares exact types, so a subclass of ShutdownScreenState does not count as the
        /// shutdown screen.
        /// </summary>
        private bool CheckIfShutdownState(PopupState state)
        {
            if (this.currentState.GetType() != typeof(ShutdownScreenState))
            {
                return true;
            }

            return state.CanShowAtShutdown;
        }

        private void ProgressBarTimerOnTick(object sender, EventArgs eventArgs)
        {
            ShowProgressBarIfNeeded();
        }
        
        /// <summary>
        /// Reveals the pending bar once: the dimming pane moves to the transparent pane's z-index,
        /// the view is made visible and the pending reference cleared. The timer stops either way.
        /// </summary>
        private void ShowProgressBarIfNeeded()
        {
            if (progressBarView != null)
            {
                int index = Panel.GetZIndex(transparentGlassPane);
                ShowGlassPane(index);
                progressBarView.Visibility = Visibility.Visible;
                progressBarView = null;
            }
            
            progressBarTimer.Stop();
        }
        
        /// <summary>
        /// Sets the z-index before showing the pane, so it never appears at its old level.
        /// </summary>
        private void ShowGlassPane(int index)
        {
            Panel.SetZIndex(glassPane, index);
            
            if (!glassPane.IsVisible)
            {
                glassPane.Visibility = Visibility.Visible;
            }
        }

        #region ViewLevels

        /// <summary>
        /// True for an empty stack; a single popup whose CanExit is false blocks the whole close.
        /// </summary>
        public bool CanClosePopups()
        {
            return popupsStack.All(loopItem => loopItem.CanExit());
        }

        /// <summary>
        /// Пытаемся закрыть все всплывающие окна, без спрашивания доступа
        /// </summary>
        /// <returns>закрылись ли все</returns>
        public bool TryClosePopups()
        {
            // Nothing open: succeeds without checking anything.
            if (popupsStack.Count == 0 && disposableProgressBar == null)
            {
                return true;
            }

            if (!CanClosePopups())
            {
                return false;
            }

            // Every popup is closed with a null result; their nested frames return to their
            // callers once control gets back to each loop.
            foreach (Popup popup in popupsStack)
            {
                popup.Close(null);
            }

            disposableProgressBar?.Dispose();

            return true;
        }

        /// <summary>
        /// Выводит панель в главное окно
        /// </summary>
        /// <param name="pane">Панель для вывода</param>
        private void ShowPane(UIElement pane)
        {
            Log.DebugFormat("ShowPane viewLevelsIndex: {0} + ViewLevelsDelta: {1}", viewLevelsIndex, ViewLevelsDelta);

            viewLevelsIndex += ViewLevelsDelta;

            Panel.SetZIndex(pane, viewLevelsIndex + 1);

            pane.Visibility = Visibility.Visible;
            pane.Focus();
            SynchronizeInputElement();
        }

        /// <summary>
        /// Добавляет View в главно окно
        /// </summary>
        /// <param name="view">View для добавления</param>
        /// <param name="visibility">Видимость View</param>
        private void AddView(View view, Visibility visibility)
        {
            // Two above the new level, which places the view over the pane that ShowPane set at
            // level+1.
            Panel.SetZIndex(view, viewLevelsIndex + 2);

            var children = MainPanel.Children;

            // Views are only collapsed on removal and stay in Children, so a reused view must not
            // be added twice.
            if (!children.Contains(view))
            {
                children.Add(view);
            }

            // Сброс осуществляем здесь специально, чтобы видеть ошибку в отладчике перед дальнейшей обработкой из-за WPF-бага:
            // Если ошибка произойдет где-то дальше, последние продолжат своё выполнение без выброса исключения,
            // так что отладчик не остановится и не покажет ошибку.
            ResetTouches();
            view.Visibility = visibility;
            view.Focus();
            // Re-syncs input after the z-order change, so the pointer state matches the element
            // now on top.
            SynchronizeInputElement();
        }

        /// <summary>
        /// Убирает прозрачные окна с экрана при первой возможности
        /// </summary>
        private void HideGlassPanesIfRequired()
        {
            // When the main window is gone, viewLevelsIndex is not lowered either.
            if (!IsMainWindowExist())
            {
                return;
            }
            
            // Back at 0 means no layer is left, so both panes are hidden whatever the counters
            // say.
            viewLevelsIndex -= ViewLevelsDelta;
            if (viewLevelsIndex == 0)
            {
                glassPane.Visibility = Visibility.Collapsed;
                transparentGlassPane.Visibility = Visibility.Collapsed;
            }
            else
            {
                // With layers left, a pane stays only if its kind of layer is still open, and it
                // moves to the new level+1 so it sits under the remaining top view.
                if (usualPopupCount == 0)
                {
                    glassPane.Visibility = Visibility.Collapsed;
                }
                else
                {
                    Panel.SetZIndex(glassPane, viewLevelsIndex + 1);
                }

                if (progressBarCount == 0)
                {
                    transparentGlassPane.Visibility = Visibility.Collapsed;
                }
                else
                {
                    Panel.SetZIndex(transparentGlassPane, viewLevelsIndex + 1);
                }
            }

            // Gives focus to the visible child with the highest z-index, which requires MainPanel
            // to have at least one visible child or First throws.
            MainPanel
                .Children
                .Cast<UIElement>()
                .Where(c => c.Visibility == Visibility.Visible)
                .OrderByDescending(Panel.GetZIndex)
                .First()
                .Focus();
        }

        /// <summary>
        /// Убирает попап с экрана
        /// </summary>
        /// <param name="view">Попап для удаления</param>
        private static void RemoveView(View view)
        {
            view.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Синхронизация ввода с эмуляцией нажатий
        /// </summary>
        private static void SynchronizeInputElement()
        {
            Mouse.PrimaryDevice.Synchronize();
            Mouse.PrimaryDevice.Capture(null, CaptureMode.None);

            var stylusDevice = Stylus.CurrentStylusDevice;

            if (stylusDevice != null)
            {
                stylusDevice.Synchronize();
                stylusDevice.Capture(null, CaptureMode.None);
            }

            if (InputManager.Current.MostRecentInputDevice is TouchDevice touchDevice)
            {
                touchDevice.Synchronize();
                touchDevice.Capture(null, CaptureMode.None);
            }
        }

        private void OnPopupShown(PopupChangedEventArgs e)
        {
            PopupShown?.Invoke(this, e);
        }

        private void OnPopupClosed(PopupChangedEventArgs e)
        {
            PopupClosed?.Invoke(this, e);
        }

        private void OnProgressbarShown()
        {
            ProgressbarShown?.Invoke(this, EventArgs.Empty);
        }

        private void OnProgressbarClosed()
        {
            ProgressbarClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Wraps the action in a Func&lt;Unit&gt; and passes it to the Func overload, which runs it
        /// on a thread-pool task.
        /// </summary>
        public void ExecuteWithProgressBar(Action action, string message, IObservable<string> messages = null, bool canShowAtShutdown = false)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            UiDispatcher.VerifyAccess();

            ExecuteWithProgressBar<Unit>(
                () =>
                {
                    action();
                    return Unit.Default;
                },
                message, messages, canShowAtShutdown);
        }
        
        /// <summary>
        /// The Subject is the progress-text channel: the action receives its OnNext as a callback.
        /// It is disposed when the call returns, so the callback is only for use during the action.
        /// </summary>
        public void ExecuteWithProgressBar(Action<Action<string>> action, string message, bool canShowAtShutdown = false)
        {
            using (var messages = new Subject<string>())
            {
                ExecuteWithProgressBar(() => action(messages.OnNext), message, messages, canShowAtShutdown);
            }
        }

        /// <summary>
        /// Same as the overload above, but returns the delegate's result.
        /// </summary>
        public TResult ExecuteWithProgressBar<TResult>(Func<Action<string>, TResult> func, string message, bool canShowAtShutdown = false)
        {
            using (var messages = new Subject<string>())
            {
                return ExecuteWithProgressBar(() => func(messages.OnNext), message, messages, canShowAtShutdown);
            }
        }

        /// <summary>
        /// funcTask is called on the UI thread, so its synchronous part runs there before the
        /// progress bar appears.
        /// </summary>
        public TResult ExecuteWithProgressBar<TResult>(Func<Task<TResult>> funcTask, string message,
                                                       IObservable<string> messages = null, bool canShowAtShutdown = false)
        {
            if (funcTask == null)
            {
                throw new ArgumentNullException(nameof(funcTask));
            }
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            UiDispatcher.VerifyAccess();

            Task<TResult> task = funcTask();

            TResult result = ExecuteWithProgressBar(task, message, messages, canShowAtShutdown);

            return result;
        }

        public TResult ExecuteWithProgressBar<TResult>(Func<TResult> func, string message, IObservable<string> messages = null, bool canShowAtShutdown = false)
        {
            if (func == null)
            {
                throw new ArgumentNullException(nameof(func));
            }
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            UiDispatcher.VerifyAccess();

            // TaskScheduler.Default runs func on the thread pool rather than on the UI scheduler,
            // so func must not touch UI elements directly.
            var task = Task<TResult>.Factory.StartNew(func, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
            var result = ExecuteWithProgressBar<TResult>(task, message, messages, canShowAtShutdown);

            return result;
        }

        /// <summary>
        /// Converts a plain Task into a Task&lt;Unit&gt; so it can go through the result-returning
        /// task path.
        /// </summary>
        public void ExecuteWithProgressBar(Task task, string message, IObservable<string> messages = null)
        {
            if (task == null)
            {
                throw new ArgumentNullException(nameof(task));
            }

            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            UiDispatcher.VerifyAccess();

            Task<Unit> resultTask = task.ContinueWith(
                t =>
                {
                    // 1. Если Task.Wait на SynchronizationContext.MainContext вызывается синхронно, то
                    // Continuation с ExecuteSynchronously:
                    // 1.1. тоже вызывается синхронно, ОДНАКО:
                    // 1.2. продолжается в отдельном DispatcherFrame, хоть по логике текущим основным фреймом должен быть родительский DispatcherFrame,
                    //      в котором Task.Wait не должен переключаться обратно в основной фрейм, раз мы всё выполняем синхронно, ни на каких циклах событий ожидания.
                    // Через Task.Result теоретически можно обойтись без Wait, не заметил отличий
                    // Но выброс исключений сделан через Wait
                    t.Wait();
                    // Reached only when Wait did not throw, so a faulted or cancelled source task
                    // makes resultTask fail too.
                    return Unit.Default;
                },
                TaskContinuationOptions.ExecuteSynchronously);

            // No canShowAtShutdown is passed here, so this overload always uses the callee's
            // default.
            ExecuteWithProgressBar( resultTask, message, messages );
        }

        #endregion
    }
}

/*
 * Base for screen and popup states: it collects what a state creates into one disposable stack,
 * accumulates locked-object tokens and routes key presses to at most one keyboard controller.
 * Subclasses add resources through AddDisposable, AddLockHolder and RegisterKeyboardController
 * while entering. DisposeResourcesOnExit releases them and resets the token and controller so the
 * state can be entered again. Static properties expose the shared service, model, controller and
 * view factories.
 */
using System;
using System.Windows.Input;
using log4net;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Common.Ui;
using Brarovo.Framework.Common;
using Brarovo.Framework.Common.DependencyInjection;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Model;
using Controller = Brarovo.Front.Controllers.Core.Controller;

namespace Brarovo.Front.Main.MVC.States
{
    public abstract class ViewState : IViewState
    {
        private StackDisposable disposables;
        private IKeyboardController keyboardController;

        private InputEvents inputEvents;

        protected ViewState(ILockedObjectsToken token = null)
        {
            // A null token becomes the empty token, so Concat in AddLockToken always has a
            // receiver.
            LockedObjectsToken = token ?? LockedObjectsTokenExtensions.Empty;  
        }

        public ILockedObjectsToken LockedObjectsToken { get; private set; }

        #region Public methods

        protected void AddLockHolder(ILockHolder lockHolder)
        {
            if (lockHolder == null)
                throw new ArgumentNullException("lockHolder");
            // The holder is disposed with the state, and its locked objects are merged into this
            // state's token.
            AddDisposable(lockHolder);
            AddLockToken(lockHolder.LockedObjects);
        }

        protected void AddLockToken(ILockedObjectsToken token)
        {
            if (token == null)
                throw new ArgumentNullException("token");
            LockedObjectsToken = LockedObjectsToken.Concat(token);
        }

        protected T AddDisposable<T>(T disposable)
            where T: class, IDisposable
        {
            if (disposable == null)
                throw new ArgumentNullException("disposable");
            // The stack is created lazily and created again after DisposeResourcesOnExit sets it
            // to null.
            if (disposables == null)
                disposables = new StackDisposable();
            disposables.Push(disposable);
            return disposable;
        }

        protected void DisposeResourcesOnExit()
        {
            if (disposables != null)
            {
                disposables.Dispose();
                disposables = null;
            }

            keyboardController = null;
            // Resetting here lets RegisterKeyboardController accept a new controller on the next
            // entry instead of throwing.
            LockedObjectsToken = LockedObjectsTokenExtensions.Empty;
        }

        protected void RegisterKeyboardController(IKeyboardController controller)
        {
            if (controller == null)
                throw new ArgumentNullException("controller");
            if (keyboardController != null)
                throw new InvalidOperationException("Another keyboard controller has already been registered.");
            // The controller is also disposed on exit because it goes through AddDisposable.
            keyboardController = AddDisposable(controller);
        }

        #endregion

        internal void HandleKeyPress(KeyEventArgs e)
        {
            // Key presses are forwarded only when a controller is registered and the
            // EnableKitchenKeyboard setting is on; otherwise they are dropped.
            if (keyboardController != null && ViewState.Services.Config.CashServerConfig.EnableKitchenKeyboard)
                keyboardController.HandleKeyPress(e);
        }

        #region Properties

        protected ILog Log { get { return LogFactory.Instance.GetLogger(GetType()); } }
        protected static IServiceFactory Services { get { return ServiceFactory.Instance; } }
        protected static IViewManager ViewManager { get { return Controller.ViewManager; } }
        protected static IModelFactory ModelFactory { get { return ModelFactoryBase.Instance; } }
        protected static IControllerFactory ControllerFactory { get { return Controller.Controllers; } }
        protected static IViewFactory ViewFactory { get { return DiHelper.Container.Resolve<IViewFactory>(); } }
        protected static IMessageBox MessageBox {get { return ViewManager.MessageBox; }}

        protected static TView GetView<TView>(object dataContext)
            where TView: View, new()
        {
            return ViewFactory.GetView<TView>(dataContext);
        }

        /// <summary>
        /// Returns the raw field, which stays null until InputEvents is first read.
        /// </summary>
        internal IInputObserver InputObserver { get { return inputEvents; }}
        protected IInputObservable InputEvents
        {
            // Created on first use or after disposal on exit, and added to the stack, so each
            // entry gets a fresh instance that is disposed with the state.
            get { return inputEvents != null && !inputEvents.IsDisposed ? inputEvents : (inputEvents = AddDisposable(new InputEvents())); }
        }

        #endregion
    }
}

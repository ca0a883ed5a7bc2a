/*
 * Opens the full-screen document editor, licensed under the Docs module. Before entry it locks the
 * document through the shared lock token and, when asked to, confirms the approve permission, and
 * any refusal cancels navigation. Enter then builds the edit model, the view and controllers for
 * editing, barcode product search, the dynamic region and the fast menu, and suspends the logout
 * timer for as long as the state lives. After the first exit, the instance refuses to be entered
 * again.
 */
using System;
using System.Collections.Generic;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Documents;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.DocumentsCirculation;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States.DocumentsCirculation
{
    internal sealed class DocumentEditState : ScreenState, ILicensableState
    {
        private readonly IDocumentModel document;
        private readonly bool checkPermission;
        /// <summary>
        /// Starts true and is cleared on Exit, so BeforeEnterOverride lets each instance be entered
        /// only once.
        /// </summary>
        private bool isNew = true;

        /// <param name="document">Document to edit</param>
        /// <param name="checkPermission">Check permission to edit document</param>
        /// <param name="token">Lock info object</param>
        public DocumentEditState(IDocumentModel document, bool checkPermission, Brarovo.CashServer.Services.Data.LockInfo.ILockedObjectsToken token)
            : base(token)
        {
            if (document == null)
                throw new ArgumentNullException("document");
            this.document = document;
            this.checkPermission = checkPermission;
        }

        /// <summary>
        /// Licensing sees exactly one module id for this state, the Docs module cast to int.
        /// </summary>
        public IEnumerable<int> LicenseModuleIds { get { yield return (int) Brarovo.Data.Module.Docs; } }

        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            if (!isNew)
                return false;

            // The second argument is true for forward navigation and false when coming back; its
            // meaning lies inside GetLock.
            var lockResult = document.GetLock(LockedObjectsToken, !navigatingBackward);
            if (!lockResult.IsSuccessLock)
                return false;

            if (checkPermission)
            {
                var checkResult = ViewState.MessageBox.ShowCheckPermission(ViewState.Services.Documents.GetPermissionFor(document.Document.DocumentType, DocumentAction.APPROVE));
                // A null result from the permission prompt counts as refusal; any other result
                // lets entry continue.
                if (checkResult == null)
                {
                    // The lock has not yet been handed to AddLockHolder, so it is disposed here;
                    // otherwise it would stay held after the refused entry.
                    lockResult.Dispose();
                    return false;
                }
            }

            AddLockHolder(lockResult);
            return true;
        }

        public override void Enter()
        {
            var editModel = AddDisposable(ViewState.ModelFactory.GetDocumentEdit(document));
            View = ViewState.ViewFactory.GetView<DocumentEditView>(editModel);

            AddDisposable(ViewState.ControllerFactory.GetDocumentEdit(editModel, InputEvents, LockedObjectsToken));

            AddDisposable(ViewState.ControllerFactory.GetBarcodeProductSearch(editModel.Menu.DynamicRegion.Filter, BarcodeProductSearchScope.CookingPlaceDocumentEdit));
            AddDisposable(ViewState.ControllerFactory.GetDynamicRegion(editModel.Menu.DynamicRegion));
            AddDisposable(ViewState.ControllerFactory.GetFastMenu(editModel.Menu.FastMenu));

            // Suspend the logout timer.
            AddDisposable(MainControllerInstance.Instance.SuspendLogoutTimer());
        }

        public override void Exit(IScreenState screenState)
        {
            base.Exit(screenState);
            // Cleared after base.Exit, so any later BeforeEnterOverride on this instance returns
            // false before touching the lock.
            isNew = false;
        }
    }
}

/*
 * Gives the EGAIS invoice edit screens shared server-call handling and mark confirmation locking.
 * ExecuteServiceCall runs a call behind a progress bar and folds the known service exceptions into
 * a success flag. Lock asks the server to lock a confirmation, keeps it and records its invoice id
 * as the service's current invoice. Enter clears that current invoice. Exit releases the server
 * lock only when the current invoice is empty at that moment, refetching the confirmation by
 * invoice id first.
 */
using System;
using System.Linq;
using System.Reactive;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Localization.Resources;
using Brarovo.Framework.Common;
using Brarovo.Framework.Data;

namespace Brarovo.Front.Main.MVC.States.Egais
{
    internal abstract class EgaisIncomingInvoiceEditStateBase : ScreenState
    {
        /// <summary>
        /// Set only by a successful Lock; Exit reads its invoice id to find the confirmation to
        /// release.
        /// </summary>
        private EgaisMarkConfirm markConfirm;

        protected EgaisIncomingInvoiceEditStateBase() : base(null)
        {
        }

        /// <summary>
        /// Returns First true with the call's value in Second, or First false with default(T) after
        /// a caught service exception; other exceptions propagate.
        /// </summary>
        protected static Pair<bool, T> ExecuteServiceCall<T>(Func<T> call, bool showMessageBoxOnError = true)
        {
            if (call == null)
                throw new ArgumentNullException("call");

            try
            {
                var result = ViewState.ViewManager.ExecuteWithProgressBar(call, EgaisLocalResources.DataExchangeWithServer);

                return new Pair<bool, T>(true, result);
            }
            catch (BrarovoServiceConnectionException)
            {
                if (showMessageBoxOnError)
                    ViewState.MessageBox.ShowError(EgaisLocalResources.ServerIsUnavailableErrorMessage);

                return new Pair<bool, T>(false, default(T));
            }
            catch (BrarovoServiceInternalException)
            {
                if (showMessageBoxOnError)
                    ViewState.MessageBox.ShowError(EgaisLocalResources.ServerIsUnavailableErrorMessage);

                return new Pair<bool, T>(false, default(T));
            }
            catch (BrarovoServiceException e)
            {
                // Any other BrarovoServiceException shows its own additional message rather than
                // the generic server-unavailable text.
                if (showMessageBoxOnError)
                    ViewState.MessageBox.ShowError(e.AdditionalMesssage);

                return new Pair<bool, T>(false, default(T));
            }
        }

        protected bool Lock(EgaisMarkConfirm egaisMarkConfirm)
        {
            if (egaisMarkConfirm == null)
                throw new ArgumentNullException("egaisMarkConfirm");

            var result = ExecuteServiceCall(() => ViewState.Services.EgaisFrontDocuments.Lock(egaisMarkConfirm));
            if (!result.First)
                return false;

            var validationResult = result.Second;

            // A refused lock comes back as an invalid validation result, and its message is always
            // shown, whatever the error-display flag.
            if (!validationResult.Valid)
            {
                ViewState.MessageBox.ShowError(validationResult.ErrorMessage);
                return false;
            }

            markConfirm = egaisMarkConfirm;
            // Exit checks this property, so the value set here, and later cleared by Enter,
            // decides whether the lock is released.
            ViewState.Services.EgaisFrontDocuments.CurrentInvoice = markConfirm.EgaisInvoiceId;
            return true;
        }

        public override void Enter()
        {
            ViewState.Services.EgaisFrontDocuments.CurrentInvoice = null;
        }

        public override void Exit(IScreenState screenState)
        {
            // The release runs only when no current invoice is set, and uses the confirmation
            // fetched again from the server rather than the stored object.
            if (!ViewState.Services.EgaisFrontDocuments.CurrentInvoice.HasValue)
            {
                // Errors are not shown here, so a failed release is silent and base.Exit still
                // runs.
                ExecuteServiceCall(() =>
                {
                    var retrievedMarkConfirm = ViewState.Services.EgaisFrontDocuments
                        .GetEgaisDocumentById(markConfirm.EgaisInvoiceId, EgaisDocumentTypes.EGAIS_INCOMING_INVOICE)
                        .OfType<EgaisMarkConfirm>()
                        .Single();

                    ViewState.Services.EgaisFrontDocuments.ReleaseLock(retrievedMarkConfirm);
                    return Unit.Default;
                }, showMessageBoxOnError: false);
            }
            base.Exit(screenState);
        }
    }
}

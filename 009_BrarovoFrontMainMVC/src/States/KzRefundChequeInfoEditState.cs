/*
 * Popup for editing refund cheque info on a model supplied by the caller. The controller receives
 * the model, the popup, the state's input events and its locked-objects token. On OK the same
 * model is returned wrapped in Maybe, otherwise Maybe.Empty.
 */
using Brarovo.Framework.Common;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;
using System;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class KzRefundChequeInfoEditState : PopupState<Maybe<IKzRefundChequeInfoModel>>
    {
        private readonly IKzRefundChequeInfoModel model;

        public KzRefundChequeInfoEditState(IKzRefundChequeInfoModel model)
        {
            // A null model is rejected here, so Enter and ConvertResult never see one.
            this.model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public override View Enter(IPopup popup)
        {
            AddDisposable(ViewState.ControllerFactory.GetKzRefundChequeInfoEdit(model, popup, InputEvents, LockedObjectsToken));
            return ViewState.GetView<KzRefundChequeInfoView>(model);
        }

        protected override Maybe<IKzRefundChequeInfoModel> ConvertResult(object result)
        {
            // The Maybe wraps the very instance given to the constructor.
            return IsDialogResultOk(result) ? new Maybe<IKzRefundChequeInfoModel>(model) : Maybe<IKzRefundChequeInfoModel>.Empty;
        }
    }
}

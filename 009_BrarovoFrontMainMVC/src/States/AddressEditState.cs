/*
 * Popup state that edits an address under a given title. When the dialog ends with OK, it turns
 * the edited model into a new CreateNewAddressModel; any other result gives null. Enter creates
 * the working model from the supplied address, and ConvertResult reads that model. ConvertResult
 * therefore depends on Enter having run first.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Data;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Состояние отображения экрана редактирования строк адреса
    /// </summary>
    public sealed class AddressEditState : PopupState<CreateNewAddressModel>
    {
        public AddressEditState(IAddressModel address, string title)
        {
            this.address = address;
            this.title = title;
        }

        public override View Enter(IPopup popup)
        {
            // Stored in the field because ConvertResult needs the same instance after the popup
            // closes.
            model = AddDisposable(ViewState.ModelFactory.GetAddressModel(address, title));
            return ViewState.GetView<AddressEditView>(model);
        }

        protected override CreateNewAddressModel ConvertResult(object result)
        {
            // Cancel or any result that is not OK yields null, and no fields are copied.
            if (!IsDialogResultOk(result))
            {
                return null;
            }
            // Every address field is copied from the edited model except StreetId. StreetId is set
            // to the predefined empty street id whatever the model holds, so the street is carried
            // only by StreetName.
            return new CreateNewAddressModel
            {
                Line1 = model.Line1,
                Line2 = model.Line2,
                House = model.House,
                AdditionalInfo = model.AdditionalInfo,
                Building = model.Building,
                Doorphone = model.Doorphone,
                Entrance = model.Entrance,
                ExternalCartographyId = model.ExternalCartographyId,
                Flat = model.Flat,
                Floor = model.Floor,
                Index = model.Index,
                StreetId = PredefinedGuids.EMPTY_STREET_ID.Id,
                Region = model.Region,
                IsMain = model.IsMain,
                StreetName = model.StreetName,
                CityName = model.CityName,
                HintTitle = model.HintTitle,
                HintSubtitle = model.HintSubtitle,
                Distance = model.Distance
            };
        }

        private readonly string title;
        private readonly IAddressModel address;
        /// <summary>
        /// Not readonly because it is assigned in Enter rather than in the constructor.
        /// </summary>
        private IAddressModel model;
    }
}

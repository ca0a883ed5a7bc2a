// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data,
// the values the settings and choosers of the front-end offer, and the device helpers.
using System;
using System.Collections.Generic;

namespace Brarovo.CashServer.Services.Data
{
    public enum Gender
    {
        NotSpecified,
        Male,
        Female,
    }

    public enum CorrectionReason
    {
        SelfMade,
        ByOrder,
    }

    public enum FfdDocumentType
    {
        Sale,
        SaleReturn,
        Purchase,
        PurchaseReturn,
    }

    /// <summary>A language the front-end can be shown in.</summary>
    public sealed class BrarovoLocale
    {
        public BrarovoLocale(string cultureName, string name)
        {
            CultureName = cultureName;
            Name = name;
        }

        public string CultureName { get; }

        public string Name { get; }

        public override string ToString() => Name;
    }

    public enum PrintOrientation
    {
        Portrait,
        Landscape,
    }

    public enum SerialPortFlowControl
    {
        None,
        XOnXOff,
        RequestToSend,
        RequestToSendXOnXOff,
    }

    public enum ReaderDeviceCaseConversion
    {
        None,
        ToUpper,
        ToLower,
    }

    public enum CheckwayProduct
    {
        Default,
        Retail,
        Restaurant,
    }

    public enum WriteoffType
    {
        None,
        WithWriteoff,
        WithoutWriteoff,
    }

    public enum ReserveCancelCause
    {
        None,
        GuestNotArrived,
        GuestRefused,
        Other,
    }

    public enum OrderTypeFillRequirements
    {
        None,
        ObjectManipulation,
    }

    public enum OrderItemState
    {
        New,
        Printed,
        CookingStarted,
        CookingCompleted,
        Served,
    }

    /// <summary>Which requisites a VAT invoice is filled from.</summary>
    public enum InputRequisitesType
    {
        FILL_ON_ORGANIZATION_DETAILS,
        FILL_ON_ORGANIZATION_AND_GUEST_DETAILS,
    }

    /// <summary>A user picked in the user search.</summary>
    public class UserSelectionResult
    {
        public UserSelectionResult(IUser user)
        {
            User = user;
        }

        public IUser User { get; }
    }

    public enum CafeSessionOpenPayInSetup
    {
        NONE,
        ASK,
        AUTO,
    }

    /// <summary>A card reader as another application on the terminal offers it.</summary>
    public class ApplicationReaderDevice
    {
        public string DeviceId { get; set; }

        public string DeviceName { get; set; }
    }

    public interface IScaleItem
    {
        int Index { get; }
        string Name { get; }
    }

    public interface IWithId<out TId>
    {
        TId Id { get; }
    }

    public interface IStreet : IEntity
    {
        string Name { get; }
        ICity City { get; }
    }

    public interface IContainer : IEntity
    {
        string Name { get; }
        decimal Count { get; }
    }

    public interface IProductScale : IEntity
    {
        string Name { get; }
    }

    public interface IPayInOutType : IEntity
    {
        string Name { get; }
    }

    public interface IAllergenGroup : IEntity
    {
        string Name { get; }
    }

    public interface IHasProduct
    {
        IProduct Product { get; }
    }

    public interface IHasAllergenGroups
    {
    }

    public interface ICreditPaymentType : IPaymentType
    {
    }

    /// <summary>What a cash register driver answers.</summary>
    public class DriverResult
    {
        public bool Success { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// Asks the cash register's driver for its state before a cash operation. The cash register stand-in of this
    /// machine is always ready.
    /// </summary>
    public static class ChequePrinterDriverHelper
    {
        public static DriverResult GetCashRegisterInfo(ICashRegister cashRegister) => new CashRegisterResult { Success = true };
    }
}

namespace Brarovo.CashServer.Services.Api
{
    public enum InputTypes
    {
        Number,
        Card,
        Barcode,
    }
}

namespace Brarovo.CashServer.Services.Exceptions
{
    /// <summary>An error of the product whose message is meant for the user.</summary>
    public class BrarovoException : Exception
    {
        public BrarovoException(string message) : base(message) { }

        public BrarovoException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>An error already reported to the user; it is dropped without another message.</summary>
    public class SilentBrarovoException : BrarovoException
    {
        public SilentBrarovoException(string message) : base(message) { }
    }
}

namespace Brarovo.CashServer.Services.Helpers
{
    public static class DeliveryAddressHelper
    {
        /// <summary>Addresses follow the UAE addressing system when the licence allows that regional feature.</summary>
        public static bool IsUaeAddressingSystem() =>
            ServiceFactory.Instance.License.IsRegionalFeatureAllowed(Brarovo.Data.RegionalFeatureId.UAE_ADDRESSING_SYSTEM);
    }
}

namespace Brarovo.CashServer.Services
{
    /// <summary>Tells the order service which screen asks for the orders to pay.</summary>
    public sealed class CallerDeterminator
    {
        public CallerDeterminator(bool isPaymentScreen)
        {
        }
    }
}

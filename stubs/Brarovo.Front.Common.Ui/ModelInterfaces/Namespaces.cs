// Stand-in for the product's model interfaces library: namespaces the front-end imports but takes no type from.

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Cameras
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CashRegister
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Common
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Communications
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Containers
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CookingPlaceType
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CookingTask
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CreateNewCustomer
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CreateNewOrganization
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CurrentCafeSessionOrders
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CustomText
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CustomerBlackList
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CustomerBlackListWarning
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CustomerCreation
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CustomerCreationForPayment
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.EmployeeIdentification
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Fiscalization
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters.Ffd10
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.Common
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.Dukpt
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.Kds
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.KitchenService
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.Loyalty
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.Printers
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen.FilteredItems
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen.MdManager
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Listeners
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Loyalty2018
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Maintenance
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Management
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Management.FileSelector
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Management.GlobalSettings
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Management.Viewer
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Menu
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Messaging
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.MovingRegistrator
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.PersonalAccount
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Popups
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.PreliminaryOrders
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Prepay
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Printing
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ProductVariations
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Reports.Base
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ReserveBadge
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ReserveSchema
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Resource
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search.Generic
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.SectionSchema
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.SessionSchema
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.SoundAlarm
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.StopList
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Table
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Tables
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Tablets
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Users
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Visitors
{
    internal static class NamespaceMarker { }
}

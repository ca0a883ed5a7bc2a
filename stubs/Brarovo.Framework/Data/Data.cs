// Stand-in for the product's data entities library (Brarovo.Data): permissions, user types, predefined ids and the
// catalog entities the front-end names.
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Egais;

namespace Brarovo.Data
{
    public enum Permission
    {
        CAN_ACCESS_GUEST,
        CAN_ACCESS_OTHERS_TABLES,
        CAN_APPROVE_DELIVERY,
        CAN_ASSIGN_COURIERS,
        CAN_AUTH_PAYMENT,
        CAN_CLOSE_DELIVERY,
        CAN_EDIT_BARCODES,
        CAN_EDIT_DELIVERY,
        CAN_EDIT_EGAIS_DOCUMENTS,
        CAN_EDIT_KITCHEN_SETTINGS,
        CAN_FISCALIZE_ORDER_BEFORE_PAYMENT,
        CAN_HAVE_ORDERS,
        CAN_OPEN_CAFE_SESSION,
        CAN_OPEN_DRAWER,
        CAN_SET_ACTUAL_DELIVERY_TIME,
        CAN_VIEW_CLOSED_ORDERS,
        CAN_VIEW_KITCHEN_DISPLAY,
        CAN_VIEW_PERSONAL_SALARY_DATA,
        DANGEROUS_OPS_BY_PIN,
        DELIVERY_CANCEL_DELIVERY_ORDER,
        SHOW_ADMIN_PLUGINS,
        SHOW_USER_PLUGINS,
    }

    public static class PermissionExtensions
    {
        extension(Permission permission)
        {
            /// <summary>The code the back office knows the permission by.</summary>
            public string Code => permission.ToString();

            /// <summary>The name shown to the user ("CAN_OPEN_DRAWER" → "Can open drawer").</summary>
            public string LocalName
            {
                get
                {
                    var words = permission.ToString().ToLowerInvariant().Replace('_', ' ');
                    return char.ToUpperInvariant(words[0]) + words.Substring(1);
                }
            }
        }

        public static string GetLocalName(this Permission permission) => permission.LocalName;
    }

    public enum PermissionsCheckMode
    {
        /// <summary>One user who has any of the permissions.</summary>
        Some,
        /// <summary>One user who has all of the permissions.</summary>
        All,
        /// <summary>Each permission in turn, possibly by different users.</summary>
        Nonstop,
        /// <summary>All permissions by the same single user.</summary>
        SingleUser,
    }

    /// <summary>Licence module ids of the front-end's features.</summary>
    public enum Module
    {
        Docs = 2001,
    }

    public enum UserType
    {
        None,
        Employee,
        Employees,
    }

    public enum RegionalFeatureId
    {
        ENFORCE_BELARUS_FISCALIZATION,
        ENFORCE_UKRAINE_FISCALIZATION,
        UAE_ADDRESSING_SYSTEM,
    }

    public sealed class PredefinedGuid
    {
        public PredefinedGuid(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; }
    }

    public static class PredefinedGuids
    {
        public static readonly PredefinedGuid EMPTY_STREET_ID = new PredefinedGuid(new Guid("00000000-0000-0000-0000-000000000001"));
    }

    public class PersonalDataProcessingSettings
    {
    }

    /// <summary>A terminal of the restaurant.</summary>
    public class Terminal
    {
        public Guid Id { get; set; }

        public string NameLocal { get; set; }

        public string ComputerName { get; set; }
    }

    /// <summary>A cash register as the server's catalog holds it.</summary>
    public class CashRegister : CashServer.Services.Data.IEntity
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }

    /// <summary>A taxation system the restaurant's organization may sell under.</summary>
    public class TaxationSystem
    {
        public TaxationSystem(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString() => Name;
    }

    /// <summary>The confirmation of an incoming alcohol invoice for the state system.</summary>
    public class EgaisMarkConfirm
    {
        public EgaisMarkConfirm(Guid id, Guid? departmentId, EgaisMarkConfirmStatus status, Guid sourceRarId, Guid egaisInvoiceId)
        {
            Id = id;
            DepartmentId = departmentId;
            Status = status;
            SourceRarId = sourceRarId;
            EgaisInvoiceId = egaisInvoiceId;
        }

        public Guid Id { get; set; }

        public Guid? DepartmentId { get; }

        public EgaisMarkConfirmStatus Status { get; set; }

        public Guid SourceRarId { get; }

        public Guid EgaisInvoiceId { get; set; }

        public OperationInfo CreatedInfo { get; set; }

        public List<EgaisMarkConfirmItem> Items { get; } = new List<EgaisMarkConfirmItem>();

        public string DocumentNumber { get; set; }

        public DateTime? DateIncoming { get; set; }
    }
}

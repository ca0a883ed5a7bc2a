// Stand-in for the product's copy of the code-annotation attributes (namespace Brarovo.Framework.Attributes.JetBrains).
using System;

namespace Brarovo.Framework.Attributes.JetBrains
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class NotNullAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class CanBeNullAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PublicAPIAttribute : Attribute { }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        WithMembers = 3
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
        public UsedImplicitlyAttribute() { }

        /// <summary>
        /// The flags are dropped here, whereas the JetBrains attribute keeps them in TargetFlags.
        /// </summary>
        public UsedImplicitlyAttribute(ImplicitUseTargetFlags targetFlags) { }
    }
}

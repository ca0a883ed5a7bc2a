// Stand-in for the product's shared framework library (Brarovo.Framework.*, Brarovo.Common.*): namespace Brarovo.Framework.Common.Helpers, only the members the front-end calls.
using System;

namespace Brarovo.Framework.Common.Helpers
{
    public enum KeyboardHelper
    {
        IsAltPressed,
        IsCtrlPressed,
        Modifiers,
    }
}

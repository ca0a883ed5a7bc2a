// Stand-in for the product's shared framework library (Brarovo.Framework.*, Brarovo.Common.*): namespace Brarovo.Framework.Localization, only the members the front-end calls.
using System;

namespace Brarovo.Framework.Localization
{
    public enum Localizer
    {
        Culture,
    }
}

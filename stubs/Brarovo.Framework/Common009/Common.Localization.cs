// Stand-in for the product's shared framework library (Brarovo.Framework.*, Brarovo.Common.*): namespace Brarovo.Common.Localization, only the members the front-end calls.
using System;

namespace Brarovo.Common.Localization
{
    public interface IChangeState
    {
    }
}

// Stand-in for the product's shared framework library (Brarovo.Framework.*, Brarovo.Common.*): namespace Brarovo.Framework.Common.Text, only the members the front-end calls.
using System;

namespace Brarovo.Framework.Common.Text
{
    public class EncodingInfoSearchModel
    {
    }

    public class EncodingMetadataLookup
    {
    }
}

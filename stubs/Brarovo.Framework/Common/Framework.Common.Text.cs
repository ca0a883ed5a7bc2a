// Stand-in for the product's shared framework library (Brarovo.Framework.Common.Text): the text encodings a user can pick.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Brarovo.Framework.Common.Text
{
    public sealed class EncodingMetadataLookup
    {
        private EncodingMetadataLookup(EncodingInfo info)
        {
            CodePage = info.CodePage;
            Name = info.Name;
            DisplayName = info.DisplayName;
        }

        public int CodePage { get; }

        public string Name { get; }

        public string DisplayName { get; }

        public static IReadOnlyList<EncodingMetadataLookup> GetSupportedEncodings() =>
            Encoding.GetEncodings().Select(e => new EncodingMetadataLookup(e)).OrderBy(e => e.CodePage).ToList();

        public override string ToString() => $"{Name} ({CodePage})";
    }
}

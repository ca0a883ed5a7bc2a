/*
 * Returns one page of a sequence, made up of its elements and a flag saying whether more elements
 * follow.
 */
namespace jalneLio.Service.Contracts.Data
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class PagingList<T>
    {
        [DataMember]
        public IList<T> Elements { get; set; }

        [DataMember]
        public bool HasMoreElementsInSequence { get; set; }
    }
}

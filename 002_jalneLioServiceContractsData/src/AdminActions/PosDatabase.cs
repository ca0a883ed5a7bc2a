/*
 * Result of a POS database lookup, holding the found paths, an error message, or both.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.AdminActions
{
    [DataContract]
    [ProtoContract]
    public class PosDatabase
    {
        /// <summary>
        /// Private so that callers pick one of the constructors below; serializers can still use
        /// it.
        /// </summary>
        private PosDatabase()
        {
        }

        public PosDatabase(IList<string> databasePaths)
        {
            DatabasePaths = databasePaths;
        }

        /// <summary>
        /// Error-only result: DatabasePaths is left null, not empty, so readers must check for
        /// null.
        /// </summary>
        public PosDatabase(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public PosDatabase(IList<string> databasePaths, string errorMessage)
        {
            DatabasePaths = databasePaths;
            ErrorMessage = errorMessage;
        }

        [DataMember]
        [ProtoMember(1)]
        public IList<string> DatabasePaths { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public string ErrorMessage { get; set; }
    }
}

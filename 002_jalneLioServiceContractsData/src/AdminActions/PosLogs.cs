/*
 * Result of a POS log lookup, holding the log file paths, an error message, or both.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.AdminActions
{
    [DataContract]
    [ProtoContract]
    public class PosLogs
    {
        private PosLogs()
        {
        }

        public PosLogs(IList<string> logsPaths)
        {
            LogsPaths = logsPaths;
        }

        /// <summary>
        /// Error-only result: LogsPaths stays null, which its nullable type allows, so readers must
        /// check it.
        /// </summary>
        public PosLogs(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public PosLogs(IList<string> logsPaths, string errorMessage)
        {
            LogsPaths = logsPaths;
            ErrorMessage = errorMessage;
        }

        [DataMember]
        [ProtoMember(1)]
        public IList<string>? LogsPaths { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public string? ErrorMessage { get; set; }
    }
}

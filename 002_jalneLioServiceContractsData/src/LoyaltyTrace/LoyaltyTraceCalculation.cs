/*
 * Forms the top of a loyalty calculation trace as a list of program traces. Each program nests
 * marketing campaigns, each campaign nests bindings, and each binding nests actions and
 * conditions.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.LoyaltyTrace
{
    [DataContract]
    public sealed class LoyaltyTraceCalculation
    {
        /// <summary>
        /// Starts with an empty list, so a new trace has a non-null Programs to add to.
        /// </summary>
        public LoyaltyTraceCalculation()
        {
            Programs = new List<ProgramTrace>();
        }

        /// <summary>
        /// Keeps the passed list itself, so a null argument leaves Programs null.
        /// </summary>
        public LoyaltyTraceCalculation(IList<ProgramTrace> programs)
        {
            Programs = programs;
        }

        [DataMember(Name = "programs")]
        public IList<ProgramTrace> Programs { get; set; }
    }
}

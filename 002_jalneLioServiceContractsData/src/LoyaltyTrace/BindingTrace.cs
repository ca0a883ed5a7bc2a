/*
 * Records one binding in a loyalty calculation trace: the traced actions and conditions it links,
 * whether it was satisfied, whether further execution stops after it, and a text describing its
 * results. It is serialized only as a data contract, with lower camel case member names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace jalneLio.Service.Contracts.Data.LoyaltyTrace
{
    [DataContract]
    public sealed class BindingTrace
    {
        /// <summary>
        /// The lists are stored by reference, so later changes made by the caller show through, and
        /// null arguments stay null. The two bools are easy to swap at call sites:
        /// stopFurtherExecution is the second parameter and isSatisfied the fifth.
        /// </summary>
        public BindingTrace(Guid id, bool stopFurtherExecution, IList<ActionTrace> actions, IList<ConditionTrace> conditions, bool isSatisfied,
            string resultsDescription)
        {
            Id = id;
            StopFurtherExecution = stopFurtherExecution;
            Actions = actions;
            Conditions = conditions;
            IsSatisfied = isSatisfied;
            ResultsDescription = resultsDescription;
        }

        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        [DataMember(Name = "actions")]
        public  IList<ActionTrace> Actions { get; set; }

        [DataMember(Name = "conditions")]
        public  IList<ConditionTrace> Conditions { get; set; }

        [DataMember(Name = "isSatisfied")]
        public bool IsSatisfied { get; set; }

        [DataMember(Name = "stopFurtherExecution")]
        public bool StopFurtherExecution { get; set; }

        [DataMember(Name = "resultsDescription")]
        public string ResultsDescription { get; set; }
    }
}

/*
 * A crew contract end date with IsOverdue and IsDueIn30 flags. Nothing here derives the flags from
 * EndDate, and both default to false.
 */
using System;
using System.Runtime.Serialization;

namespace Sdcontracts.Custom
{
    [DataContract]
    public class CrewContractLite
    {
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public bool IsOverdue { get; set; }
        [DataMember]
        public bool IsDueIn30 { get; set; }
    }
}

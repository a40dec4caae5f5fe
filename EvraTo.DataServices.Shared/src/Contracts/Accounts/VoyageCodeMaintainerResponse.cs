/*
 * One voyage code row. VoyClosed and VoyCompleted are strings, not booleans. VoyStartDate always
 * has a value, while VoyEndDate may be null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class VoyageCodeMaintainerResponse
    {
        [DataMember]
        public string VoyClosed { get; set; }
        [DataMember]
        public string VoyCodes { get; set; }
        [DataMember]
        public string VoyCompleted { get; set; }
        [DataMember]
        public DateTime? VoyEndDate { get; set; }
        [DataMember]
        public DateTime VoyStartDate { get; set; }
        [DataMember]
        public string VoyType { get; set; }
    }
}

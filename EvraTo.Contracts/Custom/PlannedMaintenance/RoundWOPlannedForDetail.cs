using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RoundWOPlannedForDetail
    {
        [DataMember]
        public DateTime? LastCompletedDate { get; set; }
        [DataMember]
        public DateTime? OriginalDueDate { get; set; }
        [DataMember]
        public DateTime? RequestedDueDate { get; set; }
    }
}

/*
 * Returns when a log book was initiated and its LogbookSetupStatus. Both are nullable, so either
 * can be absent.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class EngineLogBookPrerequisites
    {
        [DataMember]
        public DateTime? InitiatedDate { get; set; }
        [DataMember]
        public LogbookSetupStatus? LogBookStatus { get; set; }
    }
}

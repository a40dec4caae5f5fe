/*
 * Names berths, crews and slots by id in three independent lists. Any of them may be null or
 * empty, since nothing here requires a value.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class OptimisedRecordLockRequest
    {
        [DataMember]
        public List<string> BerthIds { get; set; }
        [DataMember]
        public List<string> CrewIds { get; set; }
        [DataMember]
        public List<string> SlotIds { get; set; }
    }
}

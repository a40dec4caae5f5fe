/*
 * Filter for a vessel's management office history: a vessel, a WelnerenId, a service type, and
 * event type ids to leave out. EventTypeIdsToExclude is a reference type and may arrive null or
 * empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine
{
    [DataContract]
    public class VesselManagementOfficeHistoryRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
        [DataMember]
        public List<string> EventTypeIdsToExclude { get; set; }
        [DataMember]
        public string VlkIdServiceType { get; set; }
    }
}

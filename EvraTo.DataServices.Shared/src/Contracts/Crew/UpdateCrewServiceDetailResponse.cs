/*
 * Reports whether a service detail update succeeded and lists the removed set ids, typed only as
 * object.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class UpdateCrewServiceDetailResponse
    {
        [DataMember]
        public List<object> DeletedSetIds { get; set; }
        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}

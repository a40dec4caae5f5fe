/*
 * Request contract with a list of PpwIds and a VesId; the list is null when omitted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Seafarers
{
    [DataContract]
    public class EditReviewParentCOWDetailRequest
    {
        [DataMember]
        public List<string> PpwIds { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}

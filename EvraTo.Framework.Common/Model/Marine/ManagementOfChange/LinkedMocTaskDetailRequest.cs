/*
 * Carries four string values that identify which linked MOC task details to fetch. Only the
 * members marked DataMember take part in serialization.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.ManagementOfChange
{
    [DataContract]
    public class LinkedMocTaskDetailRequest
    {
        [DataMember]
        public string LinkedPkId { get; set; }
        [DataMember]
        public string LinkedTable { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VlkIdAssociationType { get; set; }
    }
}

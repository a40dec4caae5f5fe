/*
 * Nested Port part of the dry-dock record, carrying CntId, PrtId and PrtName as serializable
 * strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes
{
    [DataContract]
    public class Port
    {
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string PrtId { get; set; }
        [DataMember]
        public string PrtName { get; set; }
    }
}

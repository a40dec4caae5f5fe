/*
 * Records the allocation of one form to one vessel by FormId and VesId, with the form's name,
 * creation date and active flag and the vessel's name alongside; CreatedOn and FormDateCreated are
 * separate timestamps.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FormVesselAllocation
    {
        [DataMember]
        public string FormId { get; set; }
        [DataMember]
        public string FormVesselAllocationId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public DateTime FormDateCreated { get; set; }
        [DataMember]
        public bool FormIsActive { get; set; }
        [DataMember]
        public string FormName { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}

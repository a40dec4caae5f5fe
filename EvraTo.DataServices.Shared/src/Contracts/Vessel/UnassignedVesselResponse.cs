/*
 * Response row naming a vessel with its auxiliary code, office type id and description, and
 * management detail id.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class UnassignedVesselResponse
    {
        /// <summary>
        /// Nullable, so a vessel with no management start date sends nil.
        /// </summary>
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string AuxiliaryCode { get; set; }
        [DataMember]
        public string OfficeTypeId { get; set; }
        [DataMember]
        public string OfficeTypeDescription { get; set; }
        [DataMember]
        public string VesselManagementDetailId { get; set; }
    }
}

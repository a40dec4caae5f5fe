/*
 * Gathers a vessel's management set-up into one response: lists of management types,
 * responsibility types and office types, plus one management detail and one company object.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselManagementContractDetailsResponse
    {
        [DataMember]
        public List<VesselManagementOfficeTypeEntityDetails> ManagementTypes { get; set; }
        [DataMember]
        public List<VesselResponsibilityTypeEntityDetails> AvailableResponsibilities { get; set; }
        [DataMember]
        public List<VesselOfficeTypeEntityDetails> AvailableServices { get; set; }
        [DataMember]
        public VesselManagementDetailEntityDetails VesselManagementDetail { get; set; }
        /// <summary>
        /// VessaccompEntityDetails declares no members, so only whether this is null or present
        /// crosses the wire.
        /// </summary>
        [DataMember]
        public VessaccompEntityDetails ManagementCompany { get; set; }
    }
}

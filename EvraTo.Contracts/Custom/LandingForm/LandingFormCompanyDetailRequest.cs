/*
 * Sends a list of company details for one landing form and vessel. The outer LfdId and VesId sit
 * beside the ones each entry carries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingForm
{
    [DataContract]
    public class LandingFormCompanyDetailRequest
    {
        [DataMember]
        public List<LandingFormCompanyDetail> CompanyDetails { get; set; }
        [DataMember]
        public string LfdId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}

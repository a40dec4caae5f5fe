/*
 * Describes a management office type by VmoId and VmoDesc, with a non-nullable bool, a nullable
 * VmoNeedElevatedAccess flag and an optional int VmoSequence; it fills ManagementTypes in the
 * contract details response.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselManagementOfficeTypeEntityDetails
    {
        [DataMember]
        public string VmoId { get; set; }
        [DataMember]
        public string VmoDesc { get; set; }
        [DataMember]
        public bool VmoApplicableForGeneratingCompany { get; set; }
        [DataMember]
        public bool? VmoNeedElevatedAccess { get; set; }
        [DataMember]
        public int? VmoSequence { get; set; }
    }
}

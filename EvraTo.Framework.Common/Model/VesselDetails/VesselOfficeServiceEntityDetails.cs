/*
 * Links a company, by CmpId and an embedded CompanyEntityDetails, to an office type given by VotId
 * and an embedded VesselOfficeTypeEntityDetails; VosDeleted defaults to false.
 */
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Accounts;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselOfficeServiceEntityDetails
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public CompanyEntityDetails Company { get; set; }
        [DataMember]
        public VesselOfficeTypeEntityDetails VesselOfficeType { get; set; }
        [DataMember]
        public string VotId { get; set; }
        [DataMember]
        public bool VosDeleted { get; set; }
    }
}

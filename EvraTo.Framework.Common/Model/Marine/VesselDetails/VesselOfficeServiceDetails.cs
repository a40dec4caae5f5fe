/*
 * Links a vessel to an office-type service with a company, carrying both the raw ids and the
 * nested type and company objects.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VesselOfficeServiceDetails
    {
        [DataMember]
        public string VosId { get; set; }
        /// <summary>
        /// VosDeleted is a nullable flag, so a list can contain records marked as deleted.
        /// </summary>
        [DataMember]
        public bool? VosDeleted { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string VotId { get; set; }
        [DataMember]
        public VesselOfficeTypeDetails VesselOfficeType { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails Company { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
    }
}

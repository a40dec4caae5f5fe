/*
 * Describes one vessel contract supplier assignment as a data contract, with VcsStartDate and
 * VcsEndDate both nullable. It carries VcsCmpId and CompanyId strings as well as a nested
 * CompanyDetails, and nothing here keeps them in step.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VesselContractSupplierDetails
    {
        [DataMember]
        public string VcsId { get; set; }
        [DataMember]
        public string CstId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VcsCmpId { get; set; }
        [DataMember]
        public DateTime? VcsStartDate { get; set; }
        [DataMember]
        public DateTime? VcsEndDate { get; set; }
        [DataMember]
        public CompanyDetails Company { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
    }
}

/*
 * Describes one management record of a vessel as a data contract: company and owner codes, a
 * vessel name, management, purchasing and estimated date ranges, authority limits, owner
 * companies, and lists of responsibility and office services. VesselDetail holds a list of these
 * while each one carries a Vessel back-reference.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VesselManagementDetail
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string WelnerenAlternativeCode { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
        [DataMember]
        public string VmoId { get; set; }
        [DataMember]
        public string WelnerenBenOwner { get; set; }
        [DataMember]
        public string WelnerenOwner { get; set; }
        [DataMember]
        public string WelnerenRegOwner { get; set; }
        [DataMember]
        public string WelnerenAuxcode { get; set; }
        [DataMember]
        public string WelnerenVesselName { get; set; }
        /// <summary>
        /// Start and end dates are nullable, so an open period can be sent with a null end; the
        /// class does not check that start precedes end.
        /// </summary>
        [DataMember]
        public DateTime? WelnerenManageStart { get; set; }
        [DataMember]
        public DateTime? WelnerenManageEnd { get; set; }
        /// <summary>
        /// Filled together with VesselDetail.VesselManagementDetail this forms a cycle; without
        /// IsReference the default serializer cannot write both links to the same objects.
        /// </summary>
        [DataMember]
        public VesselDetail Vessel { get; set; }
        [DataMember]
        public VesselManagementOfficeTypeDetails VesselManagementOfficeType { get; set; }
        [DataMember]
        public CompanyDetails VesselBeneficiaryOwner { get; set; }
        [DataMember]
        public CompanyDetails VesselOwner { get; set; }
        [DataMember]
        public CompanyDetails VesselRegisteredOwner { get; set; }
        [DataMember]
        public CompanyDetails CompanyGroupEffectiveClient { get; set; }
        /// <summary>
        /// Authority levels and limits are nullable decimals with no ordering enforced between
        /// levels one to three.
        /// </summary>
        [DataMember]
        public decimal? WelnerenAuthOfficeLimit { get; set; }
        [DataMember]
        public decimal? WelnerenAuthLevel1 { get; set; }
        [DataMember]
        public decimal? WelnerenAuthLevel2 { get; set; }
        [DataMember]
        public decimal? WelnerenAuthLevel3 { get; set; }
        [DataMember]
        public decimal? WelnerenAuthVesselLimit { get; set; }
        [DataMember]
        public DateTime? WelnerenPurchStart { get; set; }
        [DataMember]
        public DateTime? WelnerenPurchEnd { get; set; }
        [DataMember]
        public DateTime? WelnerenManEstdateStart { get; set; }
        [DataMember]
        public DateTime? WelnerenManEstdateEnd { get; set; }
        /// <summary>
        /// Both service lists are null until assigned.
        /// </summary>
        [DataMember]
        public List<VesselResponsibilityServiceDetails> VesselResponsibilityServices { get; set; }
        [DataMember]
        public List<VesselOfficeServiceDetails> VesselOfficeServices { get; set; }
    }
}

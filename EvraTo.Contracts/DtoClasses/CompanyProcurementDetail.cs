/*
 * Carries a company's procurement settings: its supplier category mapping, a supplier assessment,
 * nullable one-time and mandatory flags, a procurement type, and the company's B2B web users as
 * WebUserId entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses.CompanyProcurementDetailTypes;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CompanyProcurementDetail
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string EcommerceId { get; set; }
        [DataMember]
        public PurchSupplierCategoryMappings PurchSupplierCategoryMappings { get; set; }
        [DataMember]
        public SupplierAssessment SupplierAssessment { get; set; }
        [DataMember]
        public bool? IsOneTimeSupplier { get; set; }
        [DataMember]
        public bool? IsSupplierMandatory { get; set; }
        [DataMember]
        public string ProcurementType { get; set; }
        [DataMember]
        public string DummyProperty { get; set; }
        /// <summary>
        /// Has no initializer, so it is null rather than empty when the message omits it. Check for
        /// null before iterating.
        /// </summary>
        [DataMember]
        public List<WebUserId> WebUserIds { get; set; }
    }
}

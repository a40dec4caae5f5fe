using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class ContractSupplierTypeResponse
    {
        [DataMember]
        public string CstId { get; set; }
        [DataMember]
        public string Area { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        public static int? ContractLength { get; set; }
        [DataMember]
        public string ContractSupplierType { get; set; }
        public static bool? IsAuthorised { get; set; }
        [DataMember]
        public string VcsId { get; set; }
        public static int? AttachmentCount { get; set; }
        public static string ContractLengthPeriodName { get; set; }
        public static string CoyId { get; set; }
        public static DateTime? EndDate { get; set; }
        public static bool? IsRollingPoRequired { get; set; }
        public static string OrderNo { get; set; }
        public static bool? SameAsContractValue { get; set; }
        public static DateTime? StartDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AccountCodeDescription { get; set; }
        [DataMember]
        public string CurrenyId { get; set; }
        [DataMember]
        public string ContractNo { get; set; }
    }
}

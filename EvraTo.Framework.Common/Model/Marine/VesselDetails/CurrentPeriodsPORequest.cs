/*
 * Asks for one page of orders as a data contract, filtered by vessel, company, account code,
 * currency and a list of order types. PageNumber and PageSize are plain ints that read 0 when
 * omitted, while TotalRecords is nullable.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class CurrentPeriodsPORequest
    {
        [DataMember]
        public string AccountCodeId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CurrenyId { get; set; }
        [DataMember]
        public List<string> OrderTypes { get; set; }
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public int? TotalRecords { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

/*
 * Sends a customer group account mapping as a data contract. It carries the CoyId, GchId and GcmId
 * keys, the group, invoice and period descriptions, and the list of CustGroupAccDetails rows. It
 * also carries IsIndirectCustomer with the indirect customer's company id, name and coy id.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Lookups
{
    [DataContract]
    public class CustGroupAccMappingRequest
    {
        /// <summary>
        /// Null unless assigned, so readers must check it before iterating the rows.
        /// </summary>
        [DataMember]
        public List<CustGroupAccDetails> AccDetails { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string GchId { get; set; }
        [DataMember]
        public string GcmId { get; set; }
        [DataMember]
        public string GroupDesc { get; set; }
        [DataMember]
        public string IndirectCustCmpId { get; set; }
        [DataMember]
        public string IndirectCustCmpName { get; set; }
        [DataMember]
        public string IndirectCustCoyId { get; set; }
        [DataMember]
        public string InvDesc { get; set; }
        [DataMember]
        public bool IsIndirectCustomer { get; set; }
        [DataMember]
        public string PeriodDesc { get; set; }
    }
}

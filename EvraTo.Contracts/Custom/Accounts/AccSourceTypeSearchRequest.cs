/*
 * Search request for one CoyId as of InvoiceAccrualDate, which is non-nullable and so defaults to
 * DateTime.MinValue if unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AccSourceTypeSearchRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime InvoiceAccrualDate { get; set; }
    }
}

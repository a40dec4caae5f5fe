/*
 * Describes one locked invoice that has no batch: its id, company, invoice date and amount, where
 * the date and amount may be null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VesselConsLockedInvWithoutBatchResponse
    {
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
    }
}

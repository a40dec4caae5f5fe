/*
 * Filters suspense journals by a list of company ids, an optional date range and an invoice
 * number; both dates are nullable, so either may be absent.
 */
using System.Runtime.Serialization;
using System;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SuspenseJournalRequest
    {
        [DataMember]
        public List<string> CoyIds { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string InvoiceNo { get; set; }
    }
}

/*
 * Filters received documents by customer, supplier, vessel, invoice number, reference id, a list
 * of statuses and a date range.
 */
using System.Runtime.Serialization;
using System;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SearchReceivedDocumentsRequest
    {
        [DataMember]
        public string CustomerId { get; set; }
        [DataMember]
        public string CustomerType { get; set; }
        /// <summary>
        /// ReferenceId is a nullable long here but a string in the search response.
        /// </summary>
        [DataMember]
        public long? ReferenceId { get; set; }
        /// <summary>
        /// FromDate and ToDate are not nullable, so a date missing from the data arrives as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public List<string> Status { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

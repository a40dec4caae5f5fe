/*
 * One customer row of a batch result, with ids, invoice date, status, count, error and group text.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBBatchCustomerDetails
    {
        [DataMember]
        public string BcdId { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
        /// <summary>
        /// This is nullable, so a row without an invoice date carries null rather than
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string CustomerName { get; set; }
        [DataMember]
        public string CustomerCoyId { get; set; }
        [DataMember]
        public string BatchStatus { get; set; }
        /// <summary>
        /// The count is held as text, so any arithmetic needs parsing by the consumer first.
        /// </summary>
        [DataMember]
        public string SuccessCount { get; set; }
        [DataMember]
        public string Error { get; set; }
        [DataMember]
        public string GroupDesc { get; set; }
    }
}

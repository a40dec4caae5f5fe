/*
 * Billing input summary row with summed amounts, a line count, customer ids and type, the invoiced
 * company, and a vessel id and name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBBillingInputSummaryResponse
    {
        [DataMember]
        public decimal? BaseAmtSum { get; set; }
        [DataMember]
        public string CustomerCmpId { get; set; }
        [DataMember]
        public string CustomerCoyId { get; set; }
        [DataMember]
        public string CustomerType { get; set; }
        [DataMember]
        public string InvoicedCompany { get; set; }
        /// <summary>
        /// This is a nullable int, so null differs from a count of 0.
        /// </summary>
        [DataMember]
        public int? LineCount { get; set; }
        [DataMember]
        public decimal? OriginalAmtSum { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}

/*
 * Summarises one vessel's orders as four int counts: overdue and non-confirmed, each given as a
 * total and an urgent figure. The class does not enforce that urgent counts stay within their
 * totals.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class VesselOverdueOrderSummary
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesName { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// Each count defaults to 0 when omitted.
        /// </summary>
        [DataMember]
        public int TotalOrdersOverdue { get; set; }
        [DataMember]
        public int UrgentOrdersOverdue { get; set; }
        [DataMember]
        public int TotalOrdersNonConfirmed { get; set; }
        [DataMember]
        public int UrgentOrdersNonConfirmed { get; set; }
    }
}

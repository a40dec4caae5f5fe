/*
 * Holds a projection percentage for one identifier, year, invoice type and view; every member is
 * nullable, so any of them may be absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetCrewProjectionPercentageDetail
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public int? Year { get; set; }
        [DataMember]
        public decimal? ProjectionPercentage { get; set; }
        [DataMember]
        public int? InvoiceType { get; set; }
        [DataMember]
        public string ViewId { get; set; }
    }
}

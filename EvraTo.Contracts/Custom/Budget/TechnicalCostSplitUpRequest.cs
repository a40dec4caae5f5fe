/*
 * Selects technical cost split-ups by AccId, ChhId, VesImoNumber and Year, with DataSource passed
 * as an unchecked string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class TechnicalCostSplitUpRequest
    {
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string ChhId { get; set; }
        [DataMember]
        public string DataSource { get; set; }
        [DataMember]
        public string VesImoNumber { get; set; }
        [DataMember]
        public int Year { get; set; }
    }
}

/*
 * Holds one lookup row with identifier, code, name and description, plus a sort index and factor
 * that are nullable decimals, so a missing value stays null rather than zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP
{
    [DataContract]
    public class SeempAttributeLookup
    {
        [DataMember]
        public string SalId { get; set; }
        [DataMember]
        public string SalLookupCode { get; set; }
        [DataMember]
        public string SalDescription { get; set; }
        [DataMember]
        public string SalName { get; set; }
        [DataMember]
        public decimal? SortIndex { get; set; }
        [DataMember]
        public decimal? SalFactor { get; set; }
    }
}

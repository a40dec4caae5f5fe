/*
 * Returns one lookup row pairing client, vessel and accounting company identifiers with their
 * names and a currency, all as strings that are null when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollClientLookupResponse
    {
        [DataMember]
        public string ClientIdentifier { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string VesselIdentifier { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        [DataMember]
        public string Currency { get; set; }
    }
}

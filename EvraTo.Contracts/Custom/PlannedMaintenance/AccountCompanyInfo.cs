/*
 * Carries the two identifiers COY_ID and CUR_ID, whose upper-case property names are also their
 * element names on the wire.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class AccountCompanyInfo
    {
        [DataMember]
        public string COY_ID { get; set; }
        [DataMember]
        public string CUR_ID { get; set; }
    }
}

/*
 * Returns the account description, crew type and intercompany flag of one chart detail being
 * edited.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ChartDetailEditEntityResponse
    {
        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public string CrewType { get; set; }
        [DataMember]
        public bool IsIntercompany { get; set; }
    }
}

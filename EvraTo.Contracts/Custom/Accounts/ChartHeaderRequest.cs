/*
 * Asks for chart headers matching a CoyGroup and CoyType pair.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ChartHeaderRequest
    {
        [DataMember]
        public string CoyGroup { get; set; }
        [DataMember]
        public string CoyType { get; set; }
    }
}

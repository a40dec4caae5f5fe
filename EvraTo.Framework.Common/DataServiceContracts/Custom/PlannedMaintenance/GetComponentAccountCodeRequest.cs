/*
 * Request for a component account code, passing CoyId and PgrId as plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetComponentAccountCodeRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
    }
}

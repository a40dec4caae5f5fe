/*
 * Wraps a single change-record id in a serializable contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeManagementOfChange
{
    [DataContract]
    public class OfficeMocImplementationDetail
    {
        [DataMember]
        public string ModId { get; set; }
    }
}

/*
 * Pairs a project identifier with its description as a two-field data contract with no logic.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class InvHDRExtraInfo
    {
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public string ProjectDescription { get; set; }
    }
}

/*
 * Holds the sign-on and sign-off status codes with their descriptions, plus a waiver flag; nothing
 * here checks that a code matches its description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceOutcomeStatus
    {
        [DataMember]
        public string SignOnStatus { get; set; }
        [DataMember]
        public string SignOffStatus { get; set; }
        [DataMember]
        public string SignOnStatusDescription { get; set; }
        [DataMember]
        public string SignOffStatusDescription { get; set; }
        [DataMember]
        public bool IsWaiver { get; set; }
    }
}

/*
 * Links a client company, by CmpId and ClientName, to an appraisal form's AfmId, with its own
 * CfcId; IsDeleted reads false when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class CrewAppraisalFormMaappedClient
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string CfcId { get; set; }
        [DataMember]
        public string AfmId { get; set; }
    }
}

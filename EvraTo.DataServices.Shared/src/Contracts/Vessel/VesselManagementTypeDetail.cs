/*
 * Summary of one management period for a vessel: start and end dates, accounting company,
 * management id and type, and the owner, effective group client, registered owner and beneficiary
 * owner, each as an id and a name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselManagementTypeDetail
    {
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public DateTime? ManagementEndDate { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VesselManagementId { get; set; }
        [DataMember]
        public string VesselManagementType { get; set; }
        [DataMember]
        public string OwnerId { get; set; }
        [DataMember]
        public string OwnerName { get; set; }
        [DataMember]
        public string EffectiveGroupClientId { get; set; }
        [DataMember]
        public string EffectiveGroupClientName { get; set; }
        [DataMember]
        public string RegisteredOwnerId { get; set; }
        [DataMember]
        public string RegisteredOwnerName { get; set; }
        [DataMember]
        public string BeneficiaryOwnerId { get; set; }
        [DataMember]
        public string BeneficiaryOwnerName { get; set; }
        /// <summary>
        /// Plain int, so a row sent without it reads as 0 attachments.
        /// </summary>
        [DataMember]
        public int AttachmentCount { get; set; }
    }
}

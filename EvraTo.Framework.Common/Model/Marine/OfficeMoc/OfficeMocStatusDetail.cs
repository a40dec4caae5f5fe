/*
 * Status entry for a change record. It holds the status text and MOCStatus value, who updated it
 * with their role and when, whether the record is escalated, and related ids.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Model.Marine.OfficeMoc
{
    [DataContract]
    public class OfficeMocStatusDetail
    {
        [DataMember]
        public string StatusDescription { get; set; }
        /// <summary>
        /// The property shares its name with the enum type MOCStatus, which C# resolves. Changing
        /// that enum's members changes what this field can carry across the contract.
        /// </summary>
        [DataMember]
        public MOCStatus MOCStatus { get; set; }
        [DataMember]
        public string UserDisplayName { get; set; }
        [DataMember]
        public string Role { get; set; }
        /// <summary>
        /// UpdatedDate is non-nullable, so an entry sent without it holds DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime UpdatedDate { get; set; }
        [DataMember]
        public bool IsMocEscalated { get; set; }
        [DataMember]
        public string MelId { get; set; }
        [DataMember]
        public string MoaId { get; set; }
        [DataMember]
        public string MaeId { get; set; }
        [DataMember]
        public string ModId { get; set; }
    }
}

/*
 * Describes an office type by VotId, description and DepId, with update fields, nullable flags and
 * a nullable VotSequence that stay null when unset; it fills AvailableServices in the contract
 * details response.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselOfficeTypeEntityDetails
    {
        [DataMember]
        public string VotDesc { get; set; }
        [DataMember]
        public bool? VotDeleted { get; set; }
        [DataMember]
        public bool? VotPrimary { get; set; }
        [DataMember]
        public int? VotSequence { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted VotUpdatedOn arrives as DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime VotUpdatedOn { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string VotId { get; set; }
        [DataMember]
        public string VotUpdateBy { get; set; }
        [DataMember]
        public List<string> RequiredForManagementType { get; set; }
    }
}

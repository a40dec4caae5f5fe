/*
 * Carries the fields for saving one seafarer recovery: its id, action and account, auxiliary
 * detail, crew, vessel and service references, and validation and processing state.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SeafarerRecoveriesSaveRequest
    {
        [DataMember]
        public string SeafarerRecoveryId { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public string Account { get; set; }
        [DataMember]
        public AuxiliaryDetail Auxiliary { get; set; }
        [DataMember]
        public string CrewMovementId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewPcn { get; set; }
        /// <summary>
        /// Nullable, so a missing value stays distinct from false.
        /// </summary>
        [DataMember]
        public bool? IsOBValidated { get; set; }
        /// <summary>
        /// Nullable int; no range of status values is checked here.
        /// </summary>
        [DataMember]
        public int? ProcessingStatus { get; set; }
        /// <summary>
        /// RecoveryCompanyId and RecoveryCoyId are separate members, and nothing here keeps them in
        /// step.
        /// </summary>
        [DataMember]
        public string RecoveryCompanyId { get; set; }
        [DataMember]
        public string RecoveryCoyId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

/*
 * Carries changes to an existing assignment record: the craft, its holder and DcmId, an end date,
 * the active flag, a reason id and remarks.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class UpdateMovementDetailsRequest
    {
        [DataMember]
        public string AssignedToId { get; set; }
        [DataMember]
        public string CraftId { get; set; }
        [DataMember]
        public string DcmId { get; set; }
        /// <summary>
        /// Not nullable, so an unset end date is DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string VlkIdReason { get; set; }
    }
}

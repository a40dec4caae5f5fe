/*
 * Holds vetting request data in three plain classes without [DataContract], so
 * DataContractSerializer and JSON serializers treat every public read/write property as a member.
 * VettingRequestDetailResponse holds the current status, the service and template lists, and a
 * status history made of VettingRequestStatusHistory entries. VettingRequestRecord is a flat row
 * with requester, updater and sign-off details.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    public class VettingRequestDetailResponse
    {
        /// <summary>
        /// To hold the Vetting request Id
        /// </summary>
        public string VR_ID { get; set; }
        public string VettingStatusId { get; set; }
        /// <summary>
        /// The three lists are nullable and have no initializer. A response may therefore carry
        /// null instead of an empty list, and callers must check before iterating.
        /// </summary>
        public List<string>? VettingServices { get; set; }
        public List<string>? VettingTemplates { get; set; }
        public List<VettingRequestStatusHistory>? VettingStatusHistory { get; set; }
    }


    public class VettingRequestStatusHistory
    {

        public string? VettingStatusId { get; set; }

        /// <summary>
        /// Every field of a history entry is nullable, so a row may lack a date, an actor or a
        /// template.
        /// </summary>
        public DateTime? VettingStatusDate { get; set; }

        public string? VettingStatusBy { get; set; }
        public string? Template { get; set; }
        /// <summary>
        /// IdleSinceDays is a string, not a number, so callers must parse it before doing any
        /// arithmetic.
        /// </summary>
        public string? IdleSinceDays { get; set; }
        public string? RoleName { get; set; }
    }

    public class VettingRequestRecord
    {
        public string VR_ID { get; set; }
        public string? VettingStatus { get; set; }
        public string? RequestedBy { get; set; }
        public DateTime? RequestedOn { get; set; }
        public string? UpdatedBy { get; set; }
        public DateTime? UpdatedOn { get; set; }
        public string? SignOffBy { get; set; }
        public DateTime? SignOffDate { get; set; }
        public string? VettingTemplate { get; set; }
    }
}

/*
 * Carries one crew member's acknowledgement of a job: identity and rank, answers on meeting
 * attendance, instructions and precautions, toolbox comments, verification and job dates.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    /// <summary>
    /// Request model for AcknowledgeJobJSA service.
    /// </summary>
    public class AcknowledgeCrewDetailRequest
    {
        public string CrewId { get; set; }
        /// <summary>
        /// CrewIdTp is a separate string beside CrewId; nothing here links the two.
        /// </summary>
        public string CrewIdTp { get; set; }
        public string CrewFirstName { get; set; }

        public string CrewMiddleName { get; set; }

        public string CrewLastName { get; set; }
        public string CrewRankId { get; set; }
        public string CrewRank { get; set; }

        /// <summary>
        /// These answers are bool?, so null keeps an unanswered question apart from a no.
        /// </summary>
        public bool? IsMeetingAttended { get; set; }

        public bool? IsInstructionUnderstood { get; set; }

        public bool? IsSatisfiedWithPrecautions { get; set; }

        public string ToolboxComments { get; set; }

        public bool? IsVerified { get; set; }
        public string JobId { get; set; }
        public DateTime? ProposedStartDate { get; set; }
        public DateTime? EstimatedEndDate { get; set; }
        public DateTime? AcknowledgedOn { get; set; }
    }
}

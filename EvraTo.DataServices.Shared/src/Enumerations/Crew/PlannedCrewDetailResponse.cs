using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Outcome codes of a planning request, with the user-facing message in Name. No explicit
    /// numbers are set, so members are 0 to 7 in declaration order and Success is 0, the enum's
    /// default value. Reordering or inserting members shifts every later number. KeyValue equals
    /// the member name except for AutoApproveSucceed, which is stored as "IsAutoApproveSucceed", so
    /// lookups by key must use that string. Some of these outcomes are prompts or warnings rather
    /// than hard failures, for example RecruitmentCancelForAutoApproveBerth asks the user a
    /// question.
    /// </summary>
    public enum PlannedCrewDetailResponse
    {
        /// <summary>
        /// Crew Planned Successfully.
        /// </summary>
        [EnumValueData(Name = "Crew Planned Successfully", KeyValue = "Success")]
        Success,

        /// <summary>
        /// Cannot plan this crew as he/she is restricted to another vessel.
        /// </summary>
        [EnumValueData(Name = "Cannot plan this crew as he/she is restricted to another vessel.", KeyValue = "CannotPlanRestrictedCrewOnAnotherVessel")]
        CannotPlanRestrictedCrewOnAnotherVessel,

        /// <summary>Cannot plan this crew because selected vessel's planning cell does not match with selected vessel's replacing crew's owner fleet.</summary>
        [EnumValueData(Name = "Cannot plan this crew because vessel's planning cell does not match for a Restricted crew.", KeyValue = "CannotPlanRestrictedCrew")]
        CannotPlanRestrictedCrew,

        /// Cnnot plan this crew because selected vessel's planning cell and owner's fleet does not match with selected vessel's replacing crew's owner fleet.
        [EnumValueData(Name = "Cannot plan this crew because vessel's planning cell and owner fleet does not match for a Restricted & Escalated crew.", KeyValue = "CannotPlanRestritedAndEscalatedCrew")]
        CannotPlanRestritedAndEscalatedCrew,

        /// Selected berth is for auto-approve, do you want to cancel recruitment request.
        [EnumValueData(Name = "Selected berth is for auto-approve. Do you want to cancel recruitment request?", KeyValue = "RecruitmentCancelForAutoApproveBerth")]
        RecruitmentCancelForAutoApproveBerth,
        /// Seafarer is already approved/ready on same or another vessel.
        [EnumValueData(Name = "Seafarer is already approved or ready for same or another vessel. Please check planning details.", KeyValue = "PlanningApprovedReadyOverlap")]
        PlanningApprovedReadyOverlap,
        /// Seafarer is planned and auto approved
        [EnumValueData(Name = "Seafarer is planned and auto approved successfully.", KeyValue = "IsAutoApproveSucceed")]
        AutoApproveSucceed,
        /// Seafarer is planned, but he/she need mandatory training.
        [EnumValueData(Name = "Seafarer is planned but mandatory training need is present for seafarer.", KeyValue = "MandatoryTrainingNeedExists")]
        MandatoryTrainingNeedExists
    }
}

/*
 * Checklist item types 0 to 17. Members 0 to 16 carry keys GLAS00000001 to GLAS00000017, each key
 * number one above the int value, so Travel is 11 with key GLAS00000012. Display names mostly
 * spell out the member name with spaces. The GLAS key strings also appear as keys in other enums
 * here, so a key must be read together with this type.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum MobilisationChecklistType : int
    {
        /// <summary>
        /// PrimaryNOKDetails is the zero value, so a default or unset field reads as this first
        /// checklist item.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Primary NOK Details", KeyValue = "GLAS00000001")]
        PrimaryNOKDetails = 0,

        [DataAttributes.EnumValueData(Name = "Active Salary Account Details", KeyValue = "GLAS00000002")]
        ActiveSalaryAccountDetails = 1,

        [DataAttributes.EnumValueData(Name = "Interview Details", KeyValue = "GLAS00000003")]
        InterviewDetails = 2,

        [DataAttributes.EnumValueData(Name = "Crew Policy Details", KeyValue = "GLAS00000004")]
        CrewPolicyDetails = 3,

        [DataAttributes.EnumValueData(Name = "Crew Contract Details", KeyValue = "GLAS00000005")]
        CrewContractDetails = 4,

        [DataAttributes.EnumValueData(Name = "Crew Compliance Details", KeyValue = "GLAS00000006")]
        CrewComplianceDetails = 5,

        [DataAttributes.EnumValueData(Name = "Crew Briefing Details", KeyValue = "GLAS00000007")]
        CrewBriefingDetails = 6,

        [DataAttributes.EnumValueData(Name = "Filipino Crew Documents", KeyValue = "GLAS00000008")]
        FilipinoCrewDocuments = 7,

        [DataAttributes.EnumValueData(Name = "Training Needs", KeyValue = "GLAS00000009")]
        TrainingNeeds = 8,

        [DataAttributes.EnumValueData(Name = "Centralised Request", KeyValue = "GLAS00000010")]
        CentralisedRequest = 9,

        [DataAttributes.EnumValueData(Name = "LOG", KeyValue = "GLAS00000011")]
        LOG = 10,

        [DataAttributes.EnumValueData(Name = "Travel", KeyValue = "GLAS00000012")]
        Travel = 11,

        [DataAttributes.EnumValueData(Name = "Payment Card", KeyValue = "GLAS00000013")]
        PaymentCard = 12,

        [DataAttributes.EnumValueData(Name = "Gangway", KeyValue = "GLAS00000014")]
        Gangway = 13,

        [DataAttributes.EnumValueData(Name = "Contact Details", KeyValue = "GLAS00000015")]
        ContactDetails = 14,

        [DataAttributes.EnumValueData(Name = "Banking", KeyValue = "GLAS00000016")]
        Banking = 15,

        /// <summary>
        /// AllotmentAmountConfirmation is the last keyed member, at value 16 with key GLAS00000017.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Allotment Amount Confirmation", KeyValue = "GLAS00000017")]
        AllotmentAmountConfirmation = 16,
        /// <summary>
        /// Crew (17) has no attribute, so unlike every member above it, it has no key or display
        /// name.
        /// </summary>
        Crew = 17,
    }
}

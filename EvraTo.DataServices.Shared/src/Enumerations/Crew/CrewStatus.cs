/*
 * Crew status codes held as int values 0 to 25. Values 0 to 13 carry an EnumValueData attribute
 * pairing a display name with a two-letter key. Values 14 to 25 carry none, so they have no key or
 * display name of their own.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewStatus : int
    {
        [DataAttributes.EnumValueData(Name = "ONBOARD", KeyValue = "OB")]
        Onboard = 0,

        [DataAttributes.EnumValueData(Name = "OVERLAP", KeyValue = "OV")]
        Overlap = 1,

        /// <summary>
        /// The display name and key follow neither the member name nor each other. NTBR shows as
        /// UNDESIRABLE with key XX, and Died below shows as DECEASED with key DE.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "UNDESIRABLE", KeyValue = "XX")]
        NTBR = 2,

        [DataAttributes.EnumValueData(Name = "LC: Retired", KeyValue = "RE")]
        Retired = 3,

        [DataAttributes.EnumValueData(Name = "Left Company", KeyValue = "LL")]
        LeftCompany = 4,

        [DataAttributes.EnumValueData(Name = "DECEASED", KeyValue = "DE")]
        Died = 5,

        [DataAttributes.EnumValueData(Name = "APPLICANT", KeyValue = "AP")]
        Applicant = 6,

        [DataAttributes.EnumValueData(Name = "VACATION", KeyValue = "LE")]
        Vacation = 7,

        [DataAttributes.EnumValueData(Name = "Transit", KeyValue = "IT")]
        InTransit = 8,

        [DataAttributes.EnumValueData(Name = "Training", KeyValue = "TR")]
        Training = 9,

        [DataAttributes.EnumValueData(Name = "Expired", KeyValue = "EX")]
        Expired = 10,

        [DataAttributes.EnumValueData(Name = "Assigned", KeyValue = "AS")]
        Assigned = 11,

        [DataAttributes.EnumValueData(Name = "Recruitment", KeyValue = "RR")]
        Recruitment = 12,

        [DataAttributes.EnumValueData(Name = "Pending Status Decision", KeyValue = "PX")]
        PendingStatusDecision = 13,
        Active = 14,
        ActiveOnboard = 15,
        Available = 16,
        Deboarded = 17,
        Embarked = 18,
        /// <summary>
        /// OnBoard differs from Onboard only in letter case and holds 19 rather than 0, so name
        /// matching must be case-sensitive to reach the right value.
        /// </summary>
        OnBoard = 19,
        Optimised = 20,
        RequiredRelief = 21,
        WaitingForVessel = 22,
        Reliever = 23,
        BERTH_EXPIRED = 24,
        Upcoming = 25,
    }

}

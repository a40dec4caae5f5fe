/*
 * Severity levels numbered from 1, where the first ten attributed members tie a display Name to an
 * INCMAN KeyValue and the later members are mostly bare names.
 */
using EvraTo.DataServices.Shared.DataAttributes;


namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum HazOccReportSeverity
    {
        #region Lookup SeverityLevel

        [EnumValueData(Name = "Major", KeyValue = "INCMAN000003")]
        VS = 1,
        [EnumValueData(Name = "Severe", KeyValue = "INCMAN000004")]
        SR = 2,
        [EnumValueData(Name = "Moderate", KeyValue = "INCMAN000005")]
        MS = 3,
        [EnumValueData(Name = "Minor", KeyValue = "INCMAN000006")]
        MN = 4,
        [EnumValueData(Name = "Disastrous", KeyValue = "INCMAN000001")]
        DS = 5,
        [EnumValueData(Name = "Critical", KeyValue = "INCMAN000002")]
        CR = 6,
        [EnumValueData(Name = "Low", KeyValue = "INCMAN000009")]
        LW = 7,
        [EnumValueData(Name = "Medium", KeyValue = "INCMAN000008")]
        MD = 8,
        [EnumValueData(Name = "High", KeyValue = "INCMAN000007")]
        HI = 9,
        /// <summary>
        /// SS reuses KeyValue INCMAN000002, the same key as CR, so the key alone cannot tell Very
        /// Serious from Critical.
        /// </summary>
        [EnumValueData(Name = "Very Serious", KeyValue = "INCMAN000002")]
        SS = 10,
        First_Aid = 11,
        Good = 12,
        LTI = 13,
        LowRisk = 14,
        /// <summary>
        /// MINOR and, further down, Minor alias MN, so all three share value 4 and no member has
        /// value 15 or 18; turning 4 back into a name yields only one of the three.
        /// </summary>
        [EnumValueData(Name = "Minor", KeyValue = "INCMAN000006")]
        MINOR = MN,
        MajorAccident = 16,
        Minimal = 17,
        [EnumValueData(Name = "Minor", KeyValue = "INCMAN000006")]
        Minor = MN,
        Minorinjury = 19,
        NA = 20,
        NM = 21,
        NearMiss = 22,
        NoOfficeReview = 23,
        NoSeverityApplied = 24,
        NonReportable = 25,
        Observation = 26,
        SeniorOfficersOnboard = 27,
        Significant = 28,
        Unsafe = 29,
        #endregion
    }
}

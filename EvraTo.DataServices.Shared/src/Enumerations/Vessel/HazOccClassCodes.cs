/*
 * Numbers the classes a hazard or occurrence report can take, and each keyed member pairs a
 * display name with a lookup code. Members 1 to 19 carry keys, while most members from 20 on carry
 * none. Four later names are aliases that reuse the numbers and attributes of SD, UA and UC.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 of this enum matches no member.
    /// </summary>
    public enum HazOccClassCodes
    {
        [EnumValueData(Name = "First Aid Case", KeyValue = "INCMAN000004")]
        FA = 1,
        [EnumValueData(Name = "Lost Time Injury", KeyValue = "INCMAN000002")]
        LTI = 2,
        [EnumValueData(Name = "Fatality", KeyValue = "INCMAN000001")]
        FT = 3,
        [EnumValueData(Name = "Medical Treatment Case", KeyValue = "INCMAN000003")]
        MT = 4,
        [EnumValueData(Name = "Security", KeyValue = "INCMAN000024")]
        SC = 5,
        [EnumValueData(Name = "Unsafe Act", KeyValue = "INCMAN000088")]
        UA = 6,
        [EnumValueData(Name = "Unsafe Condition", KeyValue = "INCMAN000089")]
        UC = 7,
        [EnumValueData(Name = "Lost Workday Case", KeyValue = "INCMAN000021")]
        LW = 8,
        [EnumValueData(Name = "Permanent Total Disability", KeyValue = "INCMAN000009")]
        PT = 9,
        [EnumValueData(Name = "Permanent Partial Disability", KeyValue = "INCMAN000010")]
        PP = 10,
        /// <summary>
        /// SA has the display name Positive Observation, not Safe Act. The unkeyed SafeAct at 24
        /// and the keyed SAM at 19 are other values.
        /// </summary>
        [EnumValueData(Name = "Positive Observation", KeyValue = "INCMAN000091")]
        SA = 11,
        [EnumValueData(Name = "Safe Condition", KeyValue = "INCMAN000092")]
        SD = 12,
        [EnumValueData(Name = "Restricted Work Case", KeyValue = "INCMAN000005")]
        RC = 13,
        [EnumValueData(Name = "Medical Illness", KeyValue = "INCMAN000095")]
        MI = 14,
        /// <summary>
        /// Medical fatality and the next entry are separate classes with separate keys.
        /// </summary>
        [EnumValueData(Name = "Medical Fatality", KeyValue = "INCMAN000097")]
        MFAT = 15,
        [EnumValueData(Name = "Fatality (medical)", KeyValue = "INCMAN000023")]
        Fatal = 16,
        /// <summary>
        /// The mobile variants have their own keys apart from the unsafe act and condition classes
        /// above.
        /// </summary>
        [EnumValueData(Name = "Unsafe Act-Mobile", KeyValue = "INCMAN000149")]
        UAM = 17,
        [EnumValueData(Name = "Unsafe Condition-Mobile", KeyValue = "INCMAN000150")]
        UCM = 18,
        [EnumValueData(Name = "Safe Act-Mobile", KeyValue = "INCMAN000151")]
        SAM = 19,
        Accidental = 20,
        S_LT_Accident = 21,
        S_LT_Illness = 22,
        S_LT_Incident = 23,
        SafeAct = 24,
        /// <summary>
        /// SafeCondition and SafeConditions both take SD's number 12, leaving 25 and 26 unused. The
        /// number 12 then has three names, and turning it back into a name may give any of them.
        /// </summary>
        [EnumValueData(Name = "Safe Condition", KeyValue = "INCMAN000092")]
        SafeCondition = SD,
        [EnumValueData(Name = "Safe Condition", KeyValue = "INCMAN000092")]
        SafeConditions = SD,
        UNDETERMINED = 27,
        /// <summary>
        /// Unsafe (28) has no key and is a different value from UnsafeAct and UnsafeCondition.
        /// </summary>
        Unsafe = 28,
        /// <summary>
        /// UnsafeAct and UnsafeCondition reuse 6 and 7 from UA and UC with the same keys, so they
        /// are second names for those classes, not new classes.
        /// </summary>
        [EnumValueData(Name = "Unsafe Act", KeyValue = "INCMAN000088")]
        UnsafeAct = UA,
        [EnumValueData(Name = "Unsafe Condition", KeyValue = "INCMAN000089")]
        UnsafeCondition = UC,
    }
}

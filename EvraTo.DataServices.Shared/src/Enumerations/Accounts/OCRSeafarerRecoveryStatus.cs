/*
 * Seafarer statuses, Onboard (0) through Recruitment (12), each tied by EnumValueData to a display
 * Name and a two-letter KeyValue code.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum OCRSeafarerRecoveryStatus
    {
        [EnumValueData(Name = "ONBOARD", KeyValue = "OB")]
        Onboard,
        [EnumValueData(Name = "OVERLAP", KeyValue = "OV")]
        Overlap,
        /// <summary>
        /// The member name does not always match its Name text: NTBR shows as UNDESIRABLE, Died as
        /// DECEASED and InTransit as Transit. Display text therefore has to come from the
        /// attribute, not from ToString.
        /// </summary>
        [EnumValueData(Name = "UNDESIRABLE", KeyValue = "XX")]
        NTBR,
        [EnumValueData(Name = "LC: Retired", KeyValue = "RE")]
        Retired,
        [EnumValueData(Name = "Left Company", KeyValue = "LL")]
        LeftCompany,
        [EnumValueData(Name = "DECEASED", KeyValue = "DE")]
        Died,
        [EnumValueData(Name = "APPLICANT", KeyValue = "AP")]
        Applicant,
        [EnumValueData(Name = "VACATION", KeyValue = "LE")]
        Vacation,
        [EnumValueData(Name = "Transit", KeyValue = "IT")]
        InTransit,
        [EnumValueData(Name = "Training", KeyValue = "TR")]
        Training,
        [EnumValueData(Name = "Expired", KeyValue = "EX")]
        Expired,
        [EnumValueData(Name = "Assigned", KeyValue = "AS")]
        Assigned,
        [EnumValueData(Name = "Recruitment", KeyValue = "RR")]
        Recruitment,
    }
}

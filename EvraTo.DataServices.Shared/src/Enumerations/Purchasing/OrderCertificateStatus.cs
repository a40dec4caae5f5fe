/*
 * Lists order certificate statuses; from ReceiptPending to Received each EnumValueData key equals
 * its display name.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum OrderCertificateStatus
    {
        [EnumValueData(Name = "All", KeyValue = "")]
        All,

        [EnumValueData(Name = "Receipt Pending", KeyValue = "Receipt Pending")]
        ReceiptPending,

        [EnumValueData(Name = "Not Received", KeyValue = "Not Received")]
        NotReceived,

        [EnumValueData(Name = "Not Applicable", KeyValue = "Not Applicable")]
        NotApplicable,

        [EnumValueData(Name = "Received", KeyValue = "Received")]
        Received,
        /// <summary>
        /// None, PartialSurveyorApproval and Pending continue from 5 with no display name or key
        /// attribute.
        /// </summary>
        None = 5,
        PartialSurveyorApproval = 6,
        Pending = 7,
    }
}

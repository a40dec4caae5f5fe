/*
 * Lists the processing states of a tracked document, from awaiting processing through in progress
 * to passed, failed or error, plus three OCR states.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum DocumentTrackerStatus
    {
        [EnumValueData(Name = "Awaiting Processing", KeyValue = "0")]
        AwaitingProcessing = 0,
        [EnumValueData(Name = "In Progress", KeyValue = "1")]
        InProgress = 1,
        [EnumValueData(Name = "Passed", KeyValue = "2")]
        Passed = 2,
        [EnumValueData(Name = "Failed", KeyValue = "3")]
        Failed = 3,
        /// <summary>
        /// Error has ordinal 4 but KeyValue "99". For the four members above it, the key matches
        /// the ordinal, but here it does not.
        /// </summary>
        [EnumValueData(Name = "Error", KeyValue = "99")]
        Error = 4,
        /// <summary>
        /// The three OCR members carry no EnumValueData, so they have no Name or KeyValue attached.
        /// </summary>
        OcrFailed = 5,
        OcrPass = 6,
        OcrPassed = 7,
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}

/*
 * Optimiser request statuses 0 to 12, each with a VGRP key whose number is one above the value,
 * e.g. Completed is 11 with VGRP00000012. Pending is 0, so a default-initialised value reads as
 * Pending.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum OptimiserRequestStatus : int
    {
        [DataAttributes.EnumValueData(Name = "Pending", KeyValue = "VGRP00000001")]
        Pending = 0,

        /// <summary>
        /// The members split request-side outcomes (RequestValidationFailed, RequestUploadFailed,
        /// RequestSuccess, RequestFailed) from response-side ones (ResponseSuccess,
        /// ResponseUploaded, ResponseUploadFailed). Several of them express failure, so a check for
        /// failure or success has to list each member it means.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Request Validation Failed", KeyValue = "VGRP00000002")]
        RequestValidationFailed = 1,

        [DataAttributes.EnumValueData(Name = "Request Upload Failed", KeyValue = "VGRP00000003")]
        RequestUploadFailed = 2,

        [DataAttributes.EnumValueData(Name = "Request Success", KeyValue = "VGRP00000004")]
        RequestSuccess = 3,

        [DataAttributes.EnumValueData(Name = "Request Failed", KeyValue = "VGRP00000005")]
        RequestFailed = 4,

        [DataAttributes.EnumValueData(Name = "Resend Limit Exceeded", KeyValue = "VGRP00000006")]
        ResendLimitExceeded = 5,

        [DataAttributes.EnumValueData(Name = "Polling Limit Exceeded", KeyValue = "VGRP00000007")]
        PollingLimitExceeded = 6,

        [DataAttributes.EnumValueData(Name = "Response Success", KeyValue = "VGRP00000008")]
        ResponseSuccess = 7,

        [DataAttributes.EnumValueData(Name = "Failed To Solve", KeyValue = "VGRP00000009")]
        FailedToSolve = 8,

        [DataAttributes.EnumValueData(Name = "Response Uploaded", KeyValue = "VGRP00000010")]
        ResponseUploaded = 9,

        [DataAttributes.EnumValueData(Name = "Response Upload Failed", KeyValue = "VGRP00000011")]
        ResponseUploadFailed = 10,

        [DataAttributes.EnumValueData(Name = "Completed", KeyValue = "VGRP00000012")]
        Completed = 11,

        [DataAttributes.EnumValueData(Name = "Cancelled", KeyValue = "VGRP00000013")]
        Cancelled = 12,
    }    
}

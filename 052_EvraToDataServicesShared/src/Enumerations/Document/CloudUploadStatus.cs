using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    /// <summary>
    ///  Status of the file upload
    /// </summary>
    public enum CloudUploadStatus
    {
        [EnumValueData(Name = "LocalFileNotFound", KeyValue = "5")]
        LocalFileNotFound,
        [EnumValueData(Name = "Failed", KeyValue = "0")]
        Failed, 
        /// <summary>
        /// The negative keys (-1 and -2) stand for states where work is not yet done. Key "2" is
        /// not used by any member.
        /// </summary>
        [EnumValueData(Name = "ReadyForProcessing", KeyValue = "-1")]
        ReadyForProcessing,
        [EnumValueData(Name = "Processing", KeyValue = "-2")]
        Processing,
        [EnumValueData(Name = "InCloud", KeyValue = "1")]
        InCloud,
        [EnumValueData(Name = "InFileSystem", KeyValue = "3")]
        InFileSystem,
        [EnumValueData(Name = "Deleted", KeyValue = "4")]
        Deleted,
        Approved = 7,
        AttachmentConfirmed = 8,
        Available = 9,
        Completed = 10,
        Copied = 11,
        Delete = 12,
        DocumentInCloud = 13,
        EditInProgress = 14,
        Inserted = 15,
        Mapped = 16,
        OutOfScope = 17,
        Paused = 18,
        PendingAcknowledgeDelete = 19,
        PendingDeleted = 20,
        PushSucceeded = 21,
        ReadyForUploadToCloud = 22,
        SAVED = 23,
        Saved = 24,
        SentSuccess = 25,
        Succeeded = 26,
        Success = 27,
        Successful = 28,
        SuccessfullyUploaded = 29,
        UPLOAD_FINISHED = 30,
        Updated = 31,
        UploadSuccess = 32,
        UploadSuccessful = 33,
        Uploaded = 34,
        UploadedToCloud = 35,
    }



}

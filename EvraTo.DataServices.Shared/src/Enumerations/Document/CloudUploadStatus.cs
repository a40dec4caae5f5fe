/*
 * Upload states, each tagged with a string key that stands apart from the enum's integer, so code
 * must use one of the two and never mix them.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    /// <summary>
    ///  Status of the file upload. The members after Deleted carry their own number as their key,
    ///  except those that name a state above: the upload-finished ones (Uploaded, UploadedToCloud,
    ///  Success, UploadSuccess, Completed, DocumentInCloud, ...) carry InCloud's "1", Delete carries
    ///  Deleted's "4", and Saved carries SAVED's "23".
    /// </summary>
    public enum CloudUploadStatus
    {
        /// <summary>
        /// The first seven members take implicit integers 0 to 6, so LocalFileNotFound is the
        /// default value. It has key "5" while integer 5 is InFileSystem, and Failed is integer 1
        /// with key "0". Casting a stored key number to the enum therefore gives a different
        /// member.
        /// </summary>
        [EnumValueData(Name = "LocalFileNotFound", KeyValue = "5")]
        LocalFileNotFound,
        [EnumValueData(Name = "Failed", KeyValue = "0")]
        Failed, 
        /// <summary>
        /// These two keys are negative, "-1" and "-2", though their integers are 2 and 3.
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
        /// <summary>
        /// Explicit numbering starts at 7, right after Deleted's implicit 6. A member inserted
        /// among the first seven would move Deleted to 7, duplicating Approved. From here on
        /// members carry no Name, only a key.
        /// </summary>
        [EnumValueData(KeyValue = "7")]
        Approved = 7,
        [EnumValueData(KeyValue = "8")]
        AttachmentConfirmed = 8,
        [EnumValueData(KeyValue = "9")]
        Available = 9,
        /// <summary>
        /// Key "1" is shared by InCloud and many later members, so a key alone does not identify
        /// one member and Completed cannot be recovered from its key.
        /// </summary>
        [EnumValueData(KeyValue = "1")]
        Completed = 10,
        [EnumValueData(KeyValue = "11")]
        Copied = 11,
        [EnumValueData(KeyValue = "4")]
        Delete = 12,
        [EnumValueData(KeyValue = "1")]
        DocumentInCloud = 13,
        [EnumValueData(KeyValue = "14")]
        EditInProgress = 14,
        [EnumValueData(KeyValue = "15")]
        Inserted = 15,
        [EnumValueData(KeyValue = "16")]
        Mapped = 16,
        [EnumValueData(KeyValue = "17")]
        OutOfScope = 17,
        [EnumValueData(KeyValue = "18")]
        Paused = 18,
        [EnumValueData(KeyValue = "19")]
        PendingAcknowledgeDelete = 19,
        [EnumValueData(KeyValue = "20")]
        PendingDeleted = 20,
        [EnumValueData(KeyValue = "1")]
        PushSucceeded = 21,
        [EnumValueData(KeyValue = "22")]
        ReadyForUploadToCloud = 22,
        [EnumValueData(KeyValue = "23")]
        SAVED = 23,
        [EnumValueData(KeyValue = "23")]
        Saved = 24,
        [EnumValueData(KeyValue = "1")]
        SentSuccess = 25,
        [EnumValueData(KeyValue = "1")]
        Succeeded = 26,
        [EnumValueData(KeyValue = "1")]
        Success = 27,
        [EnumValueData(KeyValue = "1")]
        Successful = 28,
        [EnumValueData(KeyValue = "1")]
        SuccessfullyUploaded = 29,
        [EnumValueData(KeyValue = "1")]
        UPLOAD_FINISHED = 30,
        [EnumValueData(KeyValue = "31")]
        Updated = 31,
        [EnumValueData(KeyValue = "1")]
        UploadSuccess = 32,
        [EnumValueData(KeyValue = "1")]
        UploadSuccessful = 33,
        [EnumValueData(KeyValue = "1")]
        Uploaded = 34,
        [EnumValueData(KeyValue = "1")]
        UploadedToCloud = 35,
    }



}

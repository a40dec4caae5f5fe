/*
 * Download failure reasons, each with a readable message as Name and a numeric string as KeyValue.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    public enum DownloadFailedErrorCode
    {
        #region Combobox data items
        [EnumValueData(Name = "Document size is greater than its replication profile size", KeyValue = "1")]
        LargeDocSize = 0,

        [EnumValueData(Name = "Invalid extension found", KeyValue = "2")]
        InvalidDocExtension = 1,

        [EnumValueData(Name = "File not found", KeyValue = "3")]
        FileNotFound = 2,
        [EnumValueData(Name = "Document service is inaccessible", KeyValue = "4")]
        DocServiceaccessible = 3,
        /// <summary>
        /// No member has value 4, so value and KeyValue drift apart: FileNotFound is 2 with
        /// KeyValue 3, yet LowReplicationProfile is 5 with KeyValue 5 and CloudImplementationBlank
        /// is 6 with 6, so adding one to the value gives the key only for values 0 to 3.
        /// </summary>
        [EnumValueData(Name = "Replication profile is not allowed to sync document", KeyValue = "5")]
        LowReplicationProfile = 5,
        [EnumValueData(Name = "Cloud implementation is blank", KeyValue = "6")]
        CloudImplementationBlank = 6,
        [EnumValueData(Name = "IsFileSync flag is false", KeyValue = "7")]
        FileSyncFlagFalse = 7
        
        #endregion
    }
}

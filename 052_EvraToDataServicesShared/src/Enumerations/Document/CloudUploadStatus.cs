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
        Deleted
    }



}

/*
 * Describes one file attached to an expense line: the owning line id, file name, type, size and
 * order, notes, storage key and path, version, cloud upload state and times. Base64File carries
 * the content as text, so the file grows by about a third when sent this way.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewExpenses
{
    [DataContract]
    public class CrewExpenseDetailsAttachments
    {
        [DataMember]
        public string Base64File { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public int ExpenseDetailId { get; set; }
        /// <summary>
        /// Nullable, so an unknown size is null rather than 0.
        /// </summary>
        [DataMember]
        public long? FileSize { get; set; }
        [DataMember]
        public string FileType { get; set; }
        [DataMember]
        public string Filename { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int? ImageSequence { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public int ClientId { get; set; }
        [DataMember]
        public string FileKey { get; set; }
        [DataMember]
        public string DisplayFilename { get; set; }
        [DataMember]
        public string VersionId { get; set; }
        [DataMember]
        public ExpenseDocumentCloudUploadStatus CloudStatus { get; set; }
        [DataMember]
        public DateTime? UploadedOn { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}

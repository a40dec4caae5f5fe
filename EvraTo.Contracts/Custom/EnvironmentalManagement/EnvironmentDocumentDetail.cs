/*
 * Describes one environment document: title, category, creation time, description and file path,
 * plus the waste and other ids that tie it to its records and a deleted flag.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EnvironmentDocumentDetail
    {
        [DataMember]
        public string Title { get; set; }
        /// <summary>
        /// DocumentCategory is a non-nullable enum, so an omitted category deserializes as the
        /// enum's zero value.
        /// </summary>
        [DataMember]
        public EnvironmentDocumentCategory DocumentCategory { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        [DataMember]
        public string WasteId { get; set; }
        [DataMember]
        public string EmdId { get; set; }
        [DataMember]
        public Guid UniqueIdentifier { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string EttFileName { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}

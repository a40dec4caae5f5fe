/*
 * Describes one attribute of a job safety analysis record. It has a type, a name and free text, a
 * validity window and a permit request time, a permit number, id and name, an expiry duration
 * string, a sort order and a deleted flag. It also holds link ids, including JobId, JjdId and
 * JadId. JSAJobDetail and JSAJobDetailCloseRequest both hold lists of it.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JobSafetyAnalysis
{
    [DataContract]
    public class JSAAttributeDetail
    {
        [DataMember]
        public DateTime? ValidityFromDateTime { get; set; }
        [DataMember]
        public string AttributeType { get; set; }
        [DataMember]
        public string JslId { get; set; }
        [DataMember]
        public DateTime? PermitRequestDateTime { get; set; }
        [DataMember]
        public DateTime? ValidityToDateTime { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public string Other { get; set; }
        [DataMember]
        public string PermitNumber { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string JadId { get; set; }
        [DataMember]
        public string JobId { get; set; }
        /// <summary>
        /// Nullable, so a missing sort order stays null, and any code that sorts on it must decide
        /// where the nulls go.
        /// </summary>
        [DataMember]
        public int? SortOrder { get; set; }
        [DataMember]
        public string JjpId { get; set; }
        [DataMember]
        public string JjdId { get; set; }
        [DataMember]
        public string PermitId { get; set; }
        [DataMember]
        public string PermitName { get; set; }
        [DataMember]
        public string ExpiryDuration { get; set; }
    }
}

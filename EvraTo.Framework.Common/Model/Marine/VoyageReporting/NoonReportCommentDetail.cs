/*
 * A noon report comment: comment text, category name and lookup id, reason, an IsDeleted flag, and
 * the identifier strings NcrId, PncId, PosId, SpaId and VesId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class NoonReportCommentDetail
    {
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string CommentCategory { get; set; }
        /// <summary>
        /// Plain bool, so a comment deserialized without this member comes back as not deleted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string NcrId { get; set; }
        [DataMember]
        public string PlkIdCommentCategory { get; set; }
        [DataMember]
        public string PncId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}

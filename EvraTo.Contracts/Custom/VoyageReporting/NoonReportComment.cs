/*
 * One comment on a noon report, tied to PosId, VesId and SpaId, with a comment category in
 * PlkIdCommentCategory and an NcrId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class NoonReportComment
    {
        [DataMember]
        public string PncId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string PlkIdCommentCategory { get; set; }
        [DataMember]
        public string NcrId { get; set; }
        [DataMember]
        public string Comment { get; set; }
        /// <summary>
        /// IsDeleted is non-nullable, so an omitted flag reads as false.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}

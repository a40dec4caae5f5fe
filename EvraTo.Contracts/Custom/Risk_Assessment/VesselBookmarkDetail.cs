/*
 * Describes one bookmark entry among the risk assessment contracts, with string identifiers, a
 * document URL, number, title, type, the updating site and a deletion flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class VesselBookmarkDetail
    {
        [DataMember]
        public string BklId { get; set; }
        [DataMember]
        public string BklDocumentUrl { get; set; }
        [DataMember]
        public string BklNumber { get; set; }
        [DataMember]
        public string BklTitle { get; set; }
        [DataMember]
        public string BklType { get; set; }
        [DataMember]
        public string RvbId { get; set; }
        [DataMember]
        public string RavId { get; set; }
        [DataMember]
        public string RahId { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
        /// <summary>
        /// A plain bool, so an unset value serializes as false.
        /// </summary>
        [DataMember]
        public bool RvbDeleted { get; set; }
    }
}

/*
 * Links a bookmarked document, given by type, number, title and URL, to a change record and its
 * related ids. It also records the site that last updated it and a deletion flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeMoc
{
    [DataContract]
    public class OfficeMOCBookmarkDetail
    {
        [DataMember]
        public string MobId { get; set; }
        [DataMember]
        public string MrkId { get; set; }
        [DataMember]
        public string MohId { get; set; }
        [DataMember]
        public string RavId { get; set; }
        [DataMember]
        public string RahId { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
        [DataMember]
        public string BklId { get; set; }
        [DataMember]
        public string BklType { get; set; }
        [DataMember]
        public string BklDocumentUrl { get; set; }
        [DataMember]
        public string BklNumber { get; set; }
        [DataMember]
        public string BklTitle { get; set; }
        /// <summary>
        /// MobDeleted is a plain bool, so an absent value reads as not deleted.
        /// </summary>
        [DataMember]
        public bool MobDeleted { get; set; }
    }
}

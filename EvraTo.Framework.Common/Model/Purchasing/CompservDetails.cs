/*
 * One service link row holding its own CmsId, the CmpId and CmtId keys, a nullable CmsBlocked that
 * can be unknown, and a CmsDeleted flag that reads false when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class CompservDetails
    {
        [DataMember]
        public string CmsId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CmtId { get; set; }
        [DataMember]
        public bool? CmsBlocked { get; set; }
        [DataMember]
        public bool CmsDeleted { get; set; }
    }
}

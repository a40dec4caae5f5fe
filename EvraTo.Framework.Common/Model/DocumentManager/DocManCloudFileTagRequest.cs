/*
 * Request carrying a Tag string with DmtId, DmfId and VesId, plus a Deleted flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocManCloudFileTagRequest
    {
        [DataMember]
        public string DmtId { get; set; }
        [DataMember]
        public string DmfId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string Tag { get; set; }
        /// <summary>
        /// Not nullable, so it reads false when omitted.
        /// </summary>
        [DataMember]
        public bool Deleted { get; set; }
    }
}

/*
 * Data contract naming one e-permit version: EpmId, its ParentEpmId, the name and the version
 * text, all strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.EPermitMaintainer
{
    [DataContract]
    public class EPermitVersionDetail
    {
        [DataMember]
        public string EpmId { get; set; }
        [DataMember]
        public string ParentEpmId { get; set; }
        [DataMember]
        public string EpmName { get; set; }
        [DataMember]
        public string Version { get; set; }
    }
}

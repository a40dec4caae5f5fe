/*
 * Response made of ten string fields: the AccId and CoyId keys, the order number, and the
 * OrdAuxgen1, OrdAuxgen3, OrdAuxvessel, OrdRank, OrdClaims, OrdSeasonal and OrdNationality values.
 * Any of them is null when unset, so consumers must not assume a value is present.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class ChangeVesAccountCodeResponse
    {
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrdOrderNo { get; set; }
        [DataMember]
        public string OrdAuxgen1 { get; set; }
        [DataMember]
        public string OrdAuxgen3 { get; set; }
        [DataMember]
        public string OrdAuxvessel { get; set; }
        [DataMember]
        public string OrdRank { get; set; }
        [DataMember]
        public string OrdClaims { get; set; }
        [DataMember]
        public string OrdSeasonal { get; set; }
        [DataMember]
        public string OrdNationality { get; set; }
    }
}

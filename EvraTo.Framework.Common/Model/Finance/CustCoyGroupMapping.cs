/*
 * Links five string ids together in one mapping row: ChhId, CoyId, CustCmpId, CustCoyId and GcmId,
 * any of which may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CustCoyGroupMapping
    {
        [DataMember]
        public string ChhId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CustCmpId { get; set; }
        [DataMember]
        public string CustCoyId { get; set; }
        [DataMember]
        public string GcmId { get; set; }
    }
}

/*
 * Three string ids, CmpId, CustCoyId and HBSID, each serialized under its exact property name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CustomerData
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CustCoyId { get; set; }
        [DataMember]
        public string HBSID { get; set; }
    }
}

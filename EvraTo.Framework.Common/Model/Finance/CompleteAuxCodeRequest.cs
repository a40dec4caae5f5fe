/*
 * Three string ids sent together as one request; none is marked required, so a missing one
 * deserializes as null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CompleteAuxCodeRequest
    {
        [DataMember]
        public string SrcCoyId { get; set; }
        [DataMember]
        public string CompanyCoyId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
    }
}

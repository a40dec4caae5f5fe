/*
 * Pairs a company id with its inter-company account in one request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.MetaFields
{
    [DataContract]
    public class AccCompanyAutoAccountRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InterCompanyAccount { get; set; }
    }
}

/*
 * Carries a company id and a list of id strings, which is serialized under its property name
 * PostIds.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class SaveCompanyPortsRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public List<string> PostIds { get; set; }
    }
}

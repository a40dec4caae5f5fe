/*
 * Requests entity products for one company. ProductId is a list of strings despite its singular
 * name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class EntityProductRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public List<string> ProductId { get; set; }
    }
}

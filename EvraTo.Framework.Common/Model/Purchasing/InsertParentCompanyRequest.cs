/*
 * Request contract that links one company id to one parent company id with a relation type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class InsertParentCompanyRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string ParentCompanyId { get; set; }
        /// <summary>
        /// If this is left unset, it holds and serializes the enum's zero value.
        /// </summary>
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.Purchasing.CompanyRelationType RelationType { get; set; }
    }
}

/*
 * Request contract that links a list of child company ids under one company id with a single
 * relation type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class InsertChildCompaniesRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
        /// <summary>
        /// It may be null or empty; duplicates are not removed here.
        /// </summary>
        [DataMember]
        public List<string> ChildCompanyIds { get; set; }
        /// <summary>
        /// If this is left unset, it holds the enum's zero value.
        /// </summary>
        [DataMember]
        public CompanyRelationType RelationType { get; set; }
    }
}

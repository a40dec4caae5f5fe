/*
 * Carries one EppId string that selects the category hierarchy to fetch.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing
{
    [DataContract]
    public class GetEntityCategoryHierarchyByEppIdRequest
    {
        [DataMember]
        public string EppId { get; set; }
    }
}

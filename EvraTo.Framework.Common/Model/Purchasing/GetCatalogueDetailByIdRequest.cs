/*
 * Request contract that carries one catalogue id as a string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetCatalogueDetailByIdRequest
    {
        [DataMember]
        public string CatalogueId { get; set; }
    }
}

/*
 * Request contract for one catalogue id plus a supplier-expiry flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetCatalogueMappedSuppliersRequest
    {
        [DataMember]
        public string CatalogueId { get; set; }
        /// <summary>
        /// A plain bool, so it is false when the caller leaves it out.
        /// </summary>
        [DataMember]
        public bool ExcludeExpiredSuppliers { get; set; }
    }
}

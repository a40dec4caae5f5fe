/*
 * Asks for a page of possible duplicates of the one seafarer recovery named by SeafarerRecoveryId,
 * with PagedRequest giving the paging.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SeafarerRecoveryDuplicatesRequest
    {
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
        [DataMember]
        public string SeafarerRecoveryId { get; set; }
    }
}

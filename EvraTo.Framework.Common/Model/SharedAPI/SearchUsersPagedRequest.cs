/*
 * Wraps a paging request and a user search request into one contract so both travel in a single
 * call; either may be null.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Model.SharedAPI
{
    [DataContract]
    public class SearchUsersPagedRequest
    {
        [DataMember]
        public PagedRequest PageRequest { get; set; }
        [DataMember]
        public UserSearchRequest UserSearchRequest { get; set; }
    }
}

/*
 * Maps a list of category ids to one user id. The list is null unless assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class MapCategoriesToUserRequest
    {
        [DataMember]
        public List<string> CategoryIds { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}

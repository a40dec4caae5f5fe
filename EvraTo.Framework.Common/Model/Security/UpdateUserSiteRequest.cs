/*
 * Request to set the site of the user named by UserId to SiteId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Security
{
    [DataContract]
    public class UpdateUserSiteRequest
    {
        [DataMember]
        public string SiteId { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}

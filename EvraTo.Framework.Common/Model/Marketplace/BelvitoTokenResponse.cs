/*
 * Carries an access token and a base URL that come back together in one response.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marketplace
{
    [DataContract]
    public class BelvitoTokenResponse
    {
        [DataMember]
        public string AccessToken { get; set; }
        [DataMember]
        public string BaseUrl { get; set; }
    }
}

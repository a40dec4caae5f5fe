/*
 * Asks for details of several users at once through a list of user ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Security
{
    [DataContract]
    public class UserDetailRequest
    {
        [DataMember]
        public List<string> userIds { get; set; }
    }
}

/*
 * Carries an excludeDelete flag and two string lists, one of role identifiers and one of user ids;
 * each list is null, not empty, when absent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Approval
{
    [DataContract]
    public class UserEmailDetailRequest
    {
        [DataMember]
        public bool excludeDelete { get; set; }
        [DataMember]
        public List<string> roleIdentifiers { get; set; }
        [DataMember]
        public List<string> userIds { get; set; }
    }
}

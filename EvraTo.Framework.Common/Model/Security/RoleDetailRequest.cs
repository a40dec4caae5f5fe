/*
 * Asks for details of several roles at once through a list of role identifiers.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Security
{
    [DataContract]
    public class RoleDetailRequest
    {
        [DataMember]
        public List<string> roleIdentifiers { get; set; }
    }
}

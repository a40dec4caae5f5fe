/*
 * Holds one set of default escalation contacts for a company and vessel. The plural-named roles,
 * names and emails are each held in a single string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class DefaultEscalationContacts
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string FltId { get; set; }
        [DataMember]
        public string UserRoles { get; set; }
        [DataMember]
        public string UserNames { get; set; }
        [DataMember]
        public string UserEmail { get; set; }
    }
}

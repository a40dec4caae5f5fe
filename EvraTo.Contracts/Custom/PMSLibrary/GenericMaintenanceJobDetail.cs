/*
 * Minimal job reference holding just an identifier and a display name, both strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PMSLibrary
{
    [DataContract]
    public class GenericMaintenanceJobDetail
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobName { get; set; }
    }
}

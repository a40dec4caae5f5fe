/*
 * Holds a vessel's attribute value as a nullable decimal with its type id and name; the class
 * name, spelling included, is its serialized contract name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class SEEMPVoageAttributeDetail
    {
        [DataMember]
        public string PlkRobName { get; set; }
        [DataMember]
        public string PlkIdRobType { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public decimal? SvaValue { get; set; }
    }
}

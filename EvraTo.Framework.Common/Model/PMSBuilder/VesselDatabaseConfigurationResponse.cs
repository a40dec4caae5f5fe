/*
 * Carries one vessel database configuration setting as a name and value pair, both plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.PMSBuilder
{
    [DataContract]
    public class VesselDatabaseConfigurationResponse
    {
        [DataMember]
        public string ConfigurationName { get; set; }
        [DataMember]
        public string ConfigurationValue { get; set; }
    }
}

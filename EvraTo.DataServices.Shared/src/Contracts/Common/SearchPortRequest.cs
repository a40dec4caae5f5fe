/*
 * Serializable port search criteria: country ID, port name, UNLocode and PlaIdLocationType, all
 * held as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class SearchPortRequest
    {
        [DataMember]
        public string CountryId { get; set; }

        [DataMember]
        public string PortName { get; set; }

        [DataMember]
        public string UNLocode { get; set; }

        [DataMember]
        public string PlaIdLocationType { get; set; }
    }
}

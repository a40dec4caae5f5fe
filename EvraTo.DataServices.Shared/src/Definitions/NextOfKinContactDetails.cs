/*
 * Serializable next-of-kin contact holding a value, a note, a country and a nullable primary flag,
 * where null stands apart from false.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Definitions
{
    [DataContract]
    public class NextOfKinContactDetails
    {
        [DataMember]
        public string CcnValue { get; set; }
        [DataMember]
        public string CcnNote { get; set; }
        [DataMember]
        public ContactCountry Country { get; set; }
        [DataMember]
        public bool? CcnPrimary { get; set; }
    }
}

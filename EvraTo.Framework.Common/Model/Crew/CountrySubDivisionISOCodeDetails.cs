/*
 * Data contract pairing a subdivision code with its region name; both strings are serialized under
 * their property names and are null when not supplied.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CountrySubDivisionISOCodeDetails
    {
        [DataMember]
        public string SdcCode { get; set; }
        [DataMember]
        public string SdcRegionName { get; set; }
    }
}

/*
 * Holds a country's id, description and active flag as a serializable record.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CountryDetails
    {
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CntDesc { get; set; }
        [DataMember]
        public bool CntActive { get; set; }
    }
}

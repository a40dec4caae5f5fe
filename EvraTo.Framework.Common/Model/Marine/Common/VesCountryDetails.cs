/*
 * Carries a single string, the CntIsonum3 value.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class VesCountryDetails
    {
        [DataMember]
        public string CntIsonum3 { get; set; }
    }
}

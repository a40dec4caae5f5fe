/*
 * Reports an outcome as two separate strings; nothing stops both being set or both being null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting.StormGeo
{
    [DataContract]
    public class StormGeoResponse
    {
        [DataMember]
        public string SuccessMessage { get; set; }
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}

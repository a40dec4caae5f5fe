/*
 * Holds a SearchText string and a VesId string. Either may be null or empty when sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetCargoTypesForVesselPagedRequest
    {
        [DataMember]
        public string SearchText { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}

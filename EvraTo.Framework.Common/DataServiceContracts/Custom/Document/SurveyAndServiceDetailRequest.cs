/*
 * Scopes a survey and service query to one VesselId; the flag is false when not set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Document
{
    [DataContract]
    public class SurveyAndServiceDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool RequiredAllSurveyAndServices { get; set; }
    }
}

using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class FlightItineraryEmailParameters
    {
        [DataMember]
        public string CcRecipients { get; set; }
        [DataMember]
        public string Recipients { get; set; }
    }
}

/*
 * Reply pairing a pay-scale header id with an error message string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class PayscaleHeaderResponseDetails
    {
        [DataMember]
        public string PayscaleHeaderId { get; set; }
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}

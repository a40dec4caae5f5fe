/*
 * Returns a single SuccessOrErrorMessage string, so success and failure differ only by the message
 * text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting.TRES
{
    [DataContract]
    public class TresIntegrationResponse
    {
        [DataMember]
        public string SuccessOrErrorMessage { get; set; }
    }
}

/*
 * Serializable wrapper around one string, RequestParameter, which is null when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class OptimiserRequestParameterDetails
    {
        [DataMember]
        public string RequestParameter { get; set; }
    }
}

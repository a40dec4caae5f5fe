/*
 * Serializable record of whether a limit applies, with an optional numeric limit and descriptive
 * text.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class LimitationDetail
    {
        [DataMember]
        public bool IsLimited { get; set; }

        [DataMember]
        public int? Limit { get; set; }

        [DataMember]
        public string LimitDescription { get; set; }
    }
}

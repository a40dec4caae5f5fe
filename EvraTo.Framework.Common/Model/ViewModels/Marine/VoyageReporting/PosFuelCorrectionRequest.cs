/*
 * Serializable request naming one fuel correction by FcdId on the vessel given by VesId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ViewModels.Marine.VoyageReporting
{
    [DataContract]
    public class PosFuelCorrectionRequest
    {
        [DataMember]
        public string FcdId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}

/*
 * Carries a vessel id and an EngineType value as a data contract; the member name
 * EngineProplsionType, spelled as it stands, is also its wire name.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Model.EngineLogBook
{
    [DataContract]
    public class SaveVesselMETypeByVesselIdRequest
    {
        [DataMember]
        public EngineType EngineProplsionType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

/*
 * Single-member data contract whose serialized name keeps the property's exact spelling, lowercase
 * first letter included.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel.Marine.PMS
{
    [DataContract]
    public class VesselTechnicalOfficeResponse
    {
        [DataMember]
        public string cmpIdTechnicalOffice { get; set; }
    }
}

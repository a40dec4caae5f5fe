/*
 * Serializable request holding a list of vessel ids; the list has no initializer and is null
 * unless a caller assigns one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    [DataContract]
    public class VesselTechnicalDetailRequest
    {
        [DataMember]
        public List<string> VesselIds { get; set; }
    }
}

/*
 * Carries a list of PTOMPPMVesselComponentMain entries together with a SystemAreaUpdateType
 * member. The member's property name matches its type name, and the list stays null if it is never
 * assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class SaveSystemAreaTypeAndCategoryRequest
    {
        [DataMember]
        public List<PTOMPPMVesselComponentMain> SystemAreaTypeAndCategoryDetailsList { get; set; }
        [DataMember]
        public SystemAreaUpdateType SystemAreaUpdateType { get; set; }
    }
}

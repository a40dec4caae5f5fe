/*
 * Describes a fleet by its FltId, description, type and active flag, with owner fields and the
 * list of FleetVessel entries it holds.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses.FleetTypes;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class Fleet
    {
        [DataMember]
        public List<FleetVessel> FleetVessels { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string FltId { get; set; }
        [DataMember]
        public string FltDesc { get; set; }
        [DataMember]
        public string FltType { get; set; }
        [DataMember]
        public string SitId { get; set; }
        [DataMember]
        public bool FltActive { get; set; }
        /// <summary>
        /// UserFleets is a List&lt;object&gt;. DataContractSerializer can handle its elements only
        /// if their runtime types are primitives or registered known types.
        /// </summary>
        [DataMember]
        public List<object> UserFleets { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string UserName { get; set; }
    }
}

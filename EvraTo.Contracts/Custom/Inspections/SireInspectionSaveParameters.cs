/*
 * Parameters for saving one imported inspection: document key and type, vessel, cargo type,
 * company, inspector name, port, status and the inspection dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class SireInspectionSaveParameters
    {
        [DataMember]
        public string DocumentKey { get; set; }
        [DataMember]
        public string DocumentType { get; set; }
        /// <summary>
        /// FromDate and ToDate are plain DateTime values, so a sender that omits them produces
        /// DateTime.MinValue instead of null.
        /// </summary>
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CargoTypeId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string InspectorForename { get; set; }
        [DataMember]
        public string InspectorSurname { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string SiaId { get; set; }
        /// <summary>
        /// SireStatus and SireStatusId are both carried, and this type does not check that they
        /// match.
        /// </summary>
        [DataMember]
        public string SireStatus { get; set; }
        [DataMember]
        public string SireStatusId { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        /// <summary>
        /// VesselType is an int, unlike the string id members, and defaults to 0.
        /// </summary>
        [DataMember]
        public int VesselType { get; set; }
    }
}

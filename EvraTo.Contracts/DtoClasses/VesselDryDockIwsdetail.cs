/*
 * Describes one dry-dock record for a vessel: a date range, a remark, yard, port, country and
 * company ids, and their names. Three nested objects from the VesselDryDockIwsdetailTypes
 * namespace sit beside these flat fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class VesselDryDockIwsdetail
    {
        /// <summary>
        /// Both ends of the range are nullable and independent, so the class imposes no order
        /// between VdiFromDate and VdiToDate.
        /// </summary>
        [DataMember]
        public DateTime? VdiFromDate { get; set; }
        [DataMember]
        public string VdiRemark { get; set; }
        [DataMember]
        public DateTime? VdiToDate { get; set; }
        [DataMember]
        public string CmpIdYard { get; set; }
        [DataMember]
        public string VlkIdType { get; set; }
        /// <summary>
        /// Company, Port and VesselAttributeLookup overlap flat members such as CmpIdYard, PrtId
        /// and CompanyName, and nothing in the class keeps the two forms in step.
        /// </summary>
        [DataMember]
        public VesselDryDockIwsdetailTypes.Company Company { get; set; }
        [DataMember]
        public VesselDryDockIwsdetailTypes.Port Port { get; set; }
        [DataMember]
        public VesselDryDockIwsdetailTypes.VesselAttributeLookup VesselAttributeLookup { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string PrtId { get; set; }
        [DataMember]
        public bool? VdiDeleted { get; set; }
        [DataMember]
        public string VdiId { get; set; }
        [DataMember]
        public string YardCompanyName { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CountryCode { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
    }
}

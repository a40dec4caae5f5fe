/*
 * Asks to export EUMRV XML for a date range. VesselIds is a single string rather than a list, and
 * XmlType lists the EumrvXMLEnum kinds wanted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class ExportEumrvXMLRequest
    {
        [DataMember]
        public string VesselIds { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public List<EumrvXMLEnum> XmlType { get; set; }
    }
}

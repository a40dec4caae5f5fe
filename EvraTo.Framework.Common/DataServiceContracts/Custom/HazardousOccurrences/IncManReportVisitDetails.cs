/*
 * Records one visit against a report: the visit number and time, update fields, and a deleted
 * flag. IncManReport holds an IncManReportEntity, which has no members, so it serializes as an
 * empty element. ImvVisitNo is a nullable short, so visit numbers can go no higher than 32767.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class IncManReportVisitDetails
    {
        [DataMember]
        public bool ByPassAutoAuditing { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public bool? ImvDeleted { get; set; }
        [DataMember]
        public string ImvId { get; set; }
        [DataMember]
        public string ImvUpdateBy { get; set; }
        [DataMember]
        public DateTime? ImvUpdatedOn { get; set; }
        [DataMember]
        public short? ImvVisitNo { get; set; }
        [DataMember]
        public DateTime? ImvVisitOn { get; set; }
        [DataMember]
        public IncManReportEntity IncManReport { get; set; }
        [DataMember]
        public Guid Rowguid { get; set; }
    }
}

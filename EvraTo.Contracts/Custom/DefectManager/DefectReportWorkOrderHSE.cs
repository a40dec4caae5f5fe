/*
 * Records one HSE assessment row: number, date, hazard, impact and likelihood with their ids,
 * required control, and responsibility with RnkId. It also holds VesId, DrwId and DhrId keys and a
 * deletion flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectReportWorkOrderHSE
    {
        /// <summary>
        /// HSENumber is a nullable int, so an unnumbered row serializes as null rather than 0.
        /// </summary>
        [DataMember]
        public int? HSENumber { get; set; }
        [DataMember]
        public DateTime? AssessmentDate { get; set; }
        [DataMember]
        public string ControlRequired { get; set; }
        [DataMember]
        public string HSEHazard { get; set; }
        [DataMember]
        public string HSEImpact { get; set; }
        [DataMember]
        public string DhrId { get; set; }
        [DataMember]
        public string HSEImpactId { get; set; }
        [DataMember]
        public string HSELikelihood { get; set; }
        [DataMember]
        public string HSELikelihoodId { get; set; }
        [DataMember]
        public string Responsibility { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string DrwId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}

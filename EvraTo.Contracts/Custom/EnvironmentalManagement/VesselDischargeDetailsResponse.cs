using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class VesselDischargeDetailsResponse
    {
        [DataMember]
        public DischargeType? DischargeType { get; set; }
        [DataMember]
        public string CategoryDesc { get; set; }
        [DataMember]
        public DischargeMethod DischargeMethod { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public string ApproverFirstName { get; set; }
        [DataMember]
        public string ApproverLastName { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public string Param1 { get; set; }
        [DataMember]
        public string DischargeId { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string Categories { get; set; }
        [DataMember]
        public decimal DichargeQty { get; set; }
        [DataMember]
        public string InitiatorRole { get; set; }
        [DataMember]
        public EnvironmentalStatus Status { get; set; }
        [DataMember]
        public DateTime CreatedDate { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string GradeSpecification { get; set; }
        [DataMember]
        public OillGradeTypeSpecificationForVoyage? FuelType { get; set; }
        [DataMember]
        public bool OilGradeTypeIsHighSulphur { get; set; }
        [DataMember]
        public DateTime? LinkedServiceDate { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public bool IsApplicableForCopy { get; set; }
        [DataMember]
        public DateTime? MaxUpdatedUTCDate { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string EventName { get; set; }
        [DataMember]
        public string GarbageDischargeType { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsAttachmentRequired { get; set; }
        [DataMember]
        public string LogbookId { get; set; }
        [DataMember]
        public string LogbookName { get; set; }
        [DataMember]
        public string EntId { get; set; }
        [DataMember]
        public int EntCode { get; set; }
        [DataMember]
        public string ReportedBy { get; set; }
        [DataMember]
        public string DischargeTypeId { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Charter
{
    [DataContract]
    public class VoyageDigitalVerificationResponse
    {
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public string FromPortName { get; set; }
        [DataMember]
        public string FromPortCountryCode { get; set; }
        [DataMember]
        public string ToPortName { get; set; }
        [DataMember]
        public string ToPortCountryCode { get; set; }
        [DataMember]
        public DateTime? ActivityStartDate { get; set; }
        [DataMember]
        public DateTime? ActivityEndDate { get; set; }
        [DataMember]
        public bool? PortAlertAdded { get; set; }
        [DataMember]
        public bool? ToPortAlertAdded { get; set; }
        [DataMember]
        public string FromStatus { get; set; }
        [DataMember]
        public string VoyNumber { get; set; }
        [DataMember]
        public string ChtVessel { get; set; }
        [DataMember]
        public string ChtType { get; set; }
        [DataMember]
        public string ChtNum { get; set; }
        [DataMember]
        public string ChtVoyage { get; set; }
        [DataMember]
        public string ToStatus { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public string Charter { get; set; }
        [DataMember]
        public string ChtId { get; set; }
        [DataMember]
        public string TradeType { get; set; }
        [DataMember]
        public string ActivityDescription { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public bool? CrossIdl { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public decimal? Course { get; set; }
        [DataMember]
        public string TimeSailed { get; set; }
        [DataMember]
        public string BreakTime { get; set; }
        [DataMember]
        public decimal? Distance { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public string PpfId { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string EventName { get; set; }
        [DataMember]
        public string ViewName { get; set; }
        [DataMember]
        public string FallbackViewName { get; set; }
        [DataMember]
        public string VerificationResponseId { get; set; }
        [DataMember]
        public string DigitalVerificationId { get; set; }
        [DataMember]
        public string CrwNameVerifiedBy { get; set; }
        [DataMember]
        public string RankDescVerifiedBy { get; set; }
        [DataMember]
        public DateTime? VerifiedOn { get; set; }
        [DataMember]
        public string PlkIdEventVerificationStatus { get; set; }
        [DataMember]
        public string EventVerificationStatus { get; set; }
        [DataMember]
        public decimal? TotalFuelConsumption { get; set; }
        [DataMember]
        public string EventViewName { get; set; }
        [DataMember]
        public bool IsVesselLoadedFlag { get; set; }
        [DataMember]
        public bool IsSeaPassage { get; set; }
        [DataMember]
        public bool IsFuelConsumptionVerificationApplicable { get; set; }
        [DataMember]
        public bool IsDigitalVerificationApplicable { get; set; }
        [DataMember]
        public bool IsVerificationOutsideRange { get; set; }
        [DataMember]
        public bool VesselAdditionalInfoReceived { get; set; }
        [DataMember]
        public bool PsfIsIncompleteEvent { get; set; }
        [DataMember]
        public List<VoyageDigitalVerificationResponse> EventDetails { get; set; }
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.VoyageReporting.VoyageEventAttributeDetailsResponse> AttributeDetails { get; set; }
    }
}

/*
 * Holds one voyage activity for a report, for serialization: identifiers, course, distance, speed
 * and per-fuel readings, charter and sea-passage weather limits, port alert and mapping flags,
 * running totals, data-quality flags, from and to port details and a list of
 * PositionListPreviewEvent. Unreported nullable members travel as null, while the totals and
 * several flags are plain float or bool and default to 0 or false.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class VoyageActivityReport
    {
        [DataMember]
        public string ActivityId { get; set; }
        [DataMember]
        public string ChtId { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        /// <summary>
        /// IsVesselLoadedFlag is a plain bool, so an unset report reads as not loaded.
        /// </summary>
        [DataMember]
        public bool IsVesselLoadedFlag { get; set; }
        [DataMember]
        public float? Course { get; set; }
        [DataMember]
        public DateTime? Date { get; set; }
        [DataMember]
        public float? Distance { get; set; }
        [DataMember]
        public float? DistanceToGo { get; set; }
        [DataMember]
        public float? Do { get; set; }
        [DataMember]
        public float? Fo { get; set; }
        [DataMember]
        public float? Go { get; set; }
        [DataMember]
        public float? Lsfo { get; set; }
        [DataMember]
        public float? Rpm { get; set; }
        [DataMember]
        public float? Speed { get; set; }
        [DataMember]
        public float? TrueSlip { get; set; }
        [DataMember]
        public DateTime? LastReportEventDate { get; set; }
        [DataMember]
        public DateTime? PortEventToDate { get; set; }
        /// <summary>
        /// Wind force appears twice for both charter and sea passage, as an int? scale here and as
        /// a string further down in CharterWindForce and MaxSeaPassageWindForce; nothing keeps the
        /// two forms in step.
        /// </summary>
        [DataMember]
        public int? CharterWindForceScale { get; set; }
        [DataMember]
        public int? MaxSeaPassageWindForceScale { get; set; }
        [DataMember]
        public DateTime? BadWeatherDate { get; set; }
        /// <summary>
        /// Date2 is declared before Date1, but with no Order on the DataMember attributes the
        /// serializer sorts members alphabetically, so source order does not decide the serialized
        /// order.
        /// </summary>
        [DataMember]
        public DateTime? Date2 { get; set; }
        [DataMember]
        public DateTime? Date1 { get; set; }
        /// <summary>
        /// The port alert and mapping flags are bool? with three states, while BDNDocsMissing,
        /// BunkeringEventMissing, ROBMismatch and ROBReasonMissing below are plain bool and default
        /// to false.
        /// </summary>
        [DataMember]
        public bool? PortAlertAdded { get; set; }
        [DataMember]
        public bool? PortServiceMapped { get; set; }
        [DataMember]
        public bool? ToPortAlertAdded { get; set; }
        [DataMember]
        public bool? ToPortServiceMapped { get; set; }
        [DataMember]
        public bool? PortAgentMapped { get; set; }
        [DataMember]
        public bool? CompanyPortMapped { get; set; }
        [DataMember]
        public decimal? SrvPpeValue { get; set; }
        /// <summary>
        /// PosDate1 to PosDate4 are four independent optional dates; the code sets no order among
        /// them.
        /// </summary>
        [DataMember]
        public DateTime? PosDate1 { get; set; }
        [DataMember]
        public DateTime? PosDate2 { get; set; }
        [DataMember]
        public DateTime? PosDate3 { get; set; }
        [DataMember]
        public DateTime? PosDate4 { get; set; }
        /// <summary>
        /// The Total fields and AverageSpeed are plain float, so an unset value serializes as 0;
        /// nothing here sums them from Events or computes AverageSpeed from TotalDistance.
        /// </summary>
        [DataMember]
        public float FreshWaterConsumptionDomestic { get; set; }
        [DataMember]
        public float FreshWaterConsumptionTechnial { get; set; }
        [DataMember]
        public float LiquefiedNaturalGas { get; set; }
        [DataMember]
        public float TotalDistance { get; set; }
        [DataMember]
        public float AverageSpeed { get; set; }
        [DataMember]
        public float TotalFo { get; set; }
        [DataMember]
        public float TotalLsfo { get; set; }
        [DataMember]
        public float TotalDo { get; set; }
        [DataMember]
        public float TotalGo { get; set; }
        [DataMember]
        public float TotalFreshWaterDomestic { get; set; }
        [DataMember]
        public float TotalFreshWaterTechnical { get; set; }
        [DataMember]
        public float TotalLng { get; set; }
        [DataMember]
        public string ActivityStatusName { get; set; }
        /// <summary>
        /// Events is null until assigned, and a null list and an empty list serialize differently,
        /// so readers need to handle both.
        /// </summary>
        [DataMember]
        public List<PositionListPreviewEvent> Events { get; set; }
        [DataMember]
        public bool IsSeaPassageEvent { get; set; }
        [DataMember]
        public DateTime? AlertAcknowledgementStartDate { get; set; }
        [DataMember]
        public string Agent1Id { get; set; }
        [DataMember]
        public string Agent2Id { get; set; }
        [DataMember]
        public string Agent3Id { get; set; }
        [DataMember]
        public bool BDNDocsMissing { get; set; }
        [DataMember]
        public bool BunkeringEventMissing { get; set; }
        /// <summary>
        /// Swell length comes as a value string and a separate Description string for both charter
        /// and sea passage.
        /// </summary>
        [DataMember]
        public string CharterSwellLength { get; set; }
        [DataMember]
        public string CharterWindForce { get; set; }
        [DataMember]
        public string FromPortPriorityId { get; set; }
        [DataMember]
        public string MaxSeaPassageSwellLength { get; set; }
        [DataMember]
        public string MaxSeaPassageWindForce { get; set; }
        [DataMember]
        public bool ROBMismatch { get; set; }
        [DataMember]
        public bool ROBReasonMissing { get; set; }
        [DataMember]
        public string ToPortCountryCode { get; set; }
        [DataMember]
        public string ToPortName { get; set; }
        [DataMember]
        public string ToPortPriorityId { get; set; }
        [DataMember]
        public string PlkIdActivityStatus { get; set; }
        [DataMember]
        public string ActivityDescription { get; set; }
        [DataMember]
        public string FromPortName { get; set; }
        [DataMember]
        public string FromPortCountryCode { get; set; }
        [DataMember]
        public string CharterSwellLengthDescription { get; set; }
        [DataMember]
        public string MaxSeaPassageSwellLengthDescription { get; set; }
        [DataMember]
        public string FromPortId { get; set; }
        [DataMember]
        public string ToPortId { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        /// <summary>
        /// HasPortAgent is bool? and separate from PortAgentMapped and the Agent1Id to Agent3Id
        /// strings; nothing here derives one from the others.
        /// </summary>
        [DataMember]
        public bool? HasPortAgent { get; set; }
    }
}

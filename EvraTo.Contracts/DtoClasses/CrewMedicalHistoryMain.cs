/*
 * Carries one crew medical history record as a data contract, and every property is a DataMember
 * copied by name with no logic attached. Three members are nested contract objects from the
 * CrewMedicalHistoryMainTypes namespace. The rest are flat strings, nullable numbers and nullable
 * dates. Values go out exactly as they were set.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewMedicalHistoryMain
    {
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        /// <summary>
        /// The nested objects may be null; a null reference serializes as nil rather than as an
        /// empty object, so readers must check before dereferencing.
        /// </summary>
        [DataMember]
        public CrewMedicalHistoryMainTypes.CrewPersonalDetail CrewPersonalDetail { get; set; }
        [DataMember]
        public CrewMedicalHistoryMainTypes.Department Department { get; set; }
        /// <summary>
        /// The date is nullable, so an unset value round-trips as null instead of
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public CrewMedicalHistoryMainTypes.IncManReport IncManReport { get; set; }
        /// <summary>
        /// IsCancelled is a byte, not a bool, so it can hold any value from 0 to 255. Code that
        /// reads it as a flag cannot assume only 0 or 1 will arrive.
        /// </summary>
        [DataMember]
        public byte IsCancelled { get; set; }
        [DataMember]
        public string MedAccidentType { get; set; }
        [DataMember]
        public string MedBodyAreaAffected { get; set; }
        [DataMember]
        public string MedClassificationId { get; set; }
        [DataMember]
        public string MedDepartmentId { get; set; }
        [DataMember]
        public string MedDiagnosis { get; set; }
        [DataMember]
        public string MedDisabilityId { get; set; }
        [DataMember]
        public string MedDutyStatusId { get; set; }
        [DataMember]
        public string MedicalAssessment { get; set; }
        /// <summary>
        /// The claim fields are nullable ints, so null stays distinct from an explicit 0.
        /// </summary>
        [DataMember]
        public int? MedicalClaimMade { get; set; }
        [DataMember]
        public int? MedicalClaimStatus { get; set; }
        /// <summary>
        /// Money amounts use decimal? to keep exact base-ten values. Null means no amount was
        /// supplied, which differs from 0, and summing with a null yields null.
        /// </summary>
        [DataMember]
        public decimal? MedicalDeductible { get; set; }
        [DataMember]
        public DateTime? MedicalHistoryDate { get; set; }
        [DataMember]
        public string MedicalHistoryEventTypeId { get; set; }
        [DataMember]
        public string MedicalHistoryId { get; set; }
        [DataMember]
        public string MedicalHistoryPlace { get; set; }
        [DataMember]
        public decimal? MedicalPaidByClub { get; set; }
        [DataMember]
        public string MedInjuryType { get; set; }
        [DataMember]
        public string MedPortRepatriation { get; set; }
        [DataMember]
        public string MedRefStatus { get; set; }
        [DataMember]
        public decimal? MedRefund { get; set; }
        [DataMember]
        public DateTime? MedRepatriationDate { get; set; }
        [DataMember]
        public string MedStatusId { get; set; }
        [DataMember]
        public decimal? MedTotalExpenses { get; set; }
        [DataMember]
        public int? MedWorkStatus { get; set; }
        [DataMember]
        public string PerformedBy { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public string ServiceVesId { get; set; }
        [DataMember]
        public string ServiceVesselName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}

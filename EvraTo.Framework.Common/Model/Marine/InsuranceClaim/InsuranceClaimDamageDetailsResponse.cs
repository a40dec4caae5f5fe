/*
 * Serializable response for one damage report of a claim: port and superintendent details, arrival
 * and departure dates, free-text incident fields, cargo and draft figures, plus nested lists of
 * user rows and checklist rows. The nested element types are InsuranceClaimUserDetailslistResponse
 * and InsuranceClaimChecklistResponse from the same namespace, so all three classes travel
 * together in one payload.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InsuranceClaim
{
    [DataContract]
    public class InsuranceClaimDamageDetailsResponse
    {
        [DataMember]
        public string DamageReportId { get; set; }
        [DataMember]
        public string ClaimId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PositionListId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string SuperintendentUserId { get; set; }
        [DataMember]
        public string SuperintendentUserFirstName { get; set; }
        [DataMember]
        public string SuperintendentUserLastName { get; set; }
        [DataMember]
        public string SuperintendentUserDisplayName { get; set; }
        /// <summary>
        /// Arrival and departure dates are nullable, so either can be absent on its own.
        /// </summary>
        [DataMember]
        public DateTime? ArrivalDate { get; set; }
        [DataMember]
        public DateTime? DepartureDate { get; set; }
        [DataMember]
        public string NatureofIncident { get; set; }
        [DataMember]
        public string EffectsAndOtherCauses { get; set; }
        [DataMember]
        public string RepairsRequired { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string CreatedByUserName { get; set; }
        /// <summary>
        /// Cargo and both draft values are non-nullable decimals, so a missing value arrives as 0
        /// and cannot be told apart from a real zero.
        /// </summary>
        [DataMember]
        public decimal Cargo { get; set; }
        [DataMember]
        public decimal ForwardDraft { get; set; }
        [DataMember]
        public decimal AfterDraft { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
        [DataMember]
        public string UserId { get; set; }
        /// <summary>
        /// Both lists have no initializer, so they are null until set or deserialized; check before
        /// iterating.
        /// </summary>
        [DataMember]
        public List<InsuranceClaimUserDetailslistResponse> UserDetailist { get; set; }
        [DataMember]
        public List<InsuranceClaimChecklistResponse> Checklist { get; set; }
    }
}

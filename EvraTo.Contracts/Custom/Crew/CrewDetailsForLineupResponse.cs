/*
 * Response contract pairing an onsigner and an offsigner in one flat object. Each side has its own
 * service, crew, rank, nationality, lineup, vessel and airport fields, marked by an Onsigner or
 * Offsigner prefix. The sides are not nested objects, so a field added to one side needs a
 * matching prefixed member added by hand. Trailing flags mark whether each side is TPA and can be
 * selected, and whether the user is TPA.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewDetailsForLineupResponse
    {
        [DataMember]
        public string OnsignerServiceId { get; set; }
        [DataMember]
        public string OnsignerCrewId { get; set; }
        [DataMember]
        public string OnsignerCrewPCN { get; set; }
        [DataMember]
        public string OnsignerCrewFirstName { get; set; }
        [DataMember]
        public string OnsignerCrewLastName { get; set; }
        [DataMember]
        public string OnsignerRankShortCode { get; set; }
        [DataMember]
        public string OnsignerRankDescription { get; set; }
        [DataMember]
        public string OnsignerNationalityId { get; set; }
        [DataMember]
        public string OnsignerNationalityDesc { get; set; }
        /// <summary>
        /// Only the onsigner side has a sign-on date; the offsigner side carries due relief and
        /// days left instead.
        /// </summary>
        [DataMember]
        public DateTime? OnsignerCrewSignOn { get; set; }
        [DataMember]
        public string OnsignerLineupId { get; set; }
        [DataMember]
        public string OnsignerLineupName { get; set; }
        [DataMember]
        public string OnsignerLineupVesselId { get; set; }
        [DataMember]
        public string OnsignerLineupVesselName { get; set; }
        /// <summary>
        /// A planning status id exists only for the onsigner side.
        /// </summary>
        [DataMember]
        public string OnsignerPlanningStatusId { get; set; }
        /// <summary>
        /// The airport members are spelled OnSigner and OffSigner while the rest use Onsigner and
        /// Offsigner. Serialized names follow the exact property names, and XML names are
        /// case-sensitive, so both ends must use these casings.
        /// </summary>
        [DataMember]
        public string OnSignerAirportCodeId { get; set; }
        [DataMember]
        public string OnSignerAirportCodeDesc { get; set; }
        [DataMember]
        public string OffsignerServiceId { get; set; }
        [DataMember]
        public string OffsignerCrewId { get; set; }
        [DataMember]
        public string OffsignerCrewPCN { get; set; }
        [DataMember]
        public string OffsignerCrewFirstName { get; set; }
        [DataMember]
        public string OffsignerCrewLastName { get; set; }
        [DataMember]
        public string OffsignerRankShortCode { get; set; }
        [DataMember]
        public string OffsignerRankDescription { get; set; }
        [DataMember]
        public string OffsignerNationalityId { get; set; }
        [DataMember]
        public string OffsignerNationalityDesc { get; set; }
        [DataMember]
        public DateTime? OffsignerCrewDueRelief { get; set; }
        /// <summary>
        /// OffsignerCrewDaysLeft is a nullable int; this class does not compute it from
        /// OffsignerCrewDueRelief.
        /// </summary>
        [DataMember]
        public int? OffsignerCrewDaysLeft { get; set; }
        [DataMember]
        public string OffsignerLineupId { get; set; }
        [DataMember]
        public string OffsignerLineupName { get; set; }
        [DataMember]
        public string OffsignerLineupVesselId { get; set; }
        [DataMember]
        public string OffsignerLineupVesselName { get; set; }
        [DataMember]
        public string OffSignerAirportCodeId { get; set; }
        [DataMember]
        public string OffSignerAirportCodeDesc { get; set; }
        /// <summary>
        /// All five flags are plain bools that default to false, so a flag that is not sent reads
        /// as not TPA or not selectable.
        /// </summary>
        [DataMember]
        public bool IsOnsignerCrewTPA { get; set; }
        [DataMember]
        public bool CanSelectOnsignerCrew { get; set; }
        [DataMember]
        public bool IsOffsignerCrewTPA { get; set; }
        [DataMember]
        public bool CanSelectOffsignerCrew { get; set; }
        [DataMember]
        public bool IsUserTPA { get; set; }
    }
}

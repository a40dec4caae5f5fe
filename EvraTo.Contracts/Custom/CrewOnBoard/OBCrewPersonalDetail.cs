/*
 * A serializable record of one crew member's personal profile. It holds identity, rank,
 * nationality, birth details, office and pay centre references, body measurements and a boiler
 * suit size. CrewStatus is a plain string here, while OBCrewListDetail and OBJoinerLeaver use the
 * CrewStatus enum, so moving a value across needs an explicit conversion. Every property carries
 * DataMember and travels under its own name.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBCrewPersonalDetail
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public DateTime? DateOfBirth { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string PCN { get; set; }
        [DataMember]
        public string CrewStatus { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string PlaceOfBirth { get; set; }
        [DataMember]
        public string CountryOfOrigin { get; set; }
        [DataMember]
        public string Gender { get; set; }
        [DataMember]
        public string NearestAirport { get; set; }
        [DataMember]
        public DateTime? CompanyJoined { get; set; }
        [DataMember]
        public string CrewingOffice { get; set; }
        /// <summary>
        /// Height, Weight and ShoeSize are nullable ints with no unit given in their names;
        /// OBPhysicalDetails holds HeightCM and WeightKG under different names, so the two are not
        /// matched by name.
        /// </summary>
        [DataMember]
        public int? Height { get; set; }
        [DataMember]
        public int? Weight { get; set; }
        [DataMember]
        public int? ShoeSize { get; set; }
        /// <summary>
        /// A nullable enum, so "no size recorded" serializes as nil.
        /// </summary>
        [DataMember]
        public ClothingSize? BoilerSuit { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string NatId { get; set; }
        /// <summary>
        /// A plain bool that reads false when absent.
        /// </summary>
        [DataMember]
        public bool Active { get; set; }
        /// <summary>
        /// A plain int here, though SasId is int? in other contracts of this namespace, so a null
        /// from those must be mapped before it is stored here.
        /// </summary>
        [DataMember]
        public int SasId { get; set; }
        [DataMember]
        public string ContractId { get; set; }
        [DataMember]
        public string PayCentreId { get; set; }
        /// <summary>
        /// Nullable, so it keeps an "unknown" state that Active lacks.
        /// </summary>
        [DataMember]
        public bool? IsInAPS { get; set; }
        [DataMember]
        public string PayCentre { get; set; }
    }
}

/*
 * Holds one vessel's onboard crew account summary together with its rating figures, as a single
 * data contract in which every property is a DataMember. Each member is sent under its property
 * name, so renaming a property changes the name the other side must match. The nullable members
 * can stay null when no value is supplied, while the plain bool and decimal members read as false
 * and 0.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.Model.Marine.OnboardCrewing;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class CrewOnboardFleetOverviewResponse
    {
        [DataMember]
        public List<AccountTransactionAmountOverview> CashToMaster { get; set; }
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
        [DataMember]
        public decimal? TotalConfirmedAllotmentAmount { get; set; }
        [DataMember]
        public List<AccountTransactionAmountOverview> TotalDeductions { get; set; }
        /// <summary>
        /// The element type is written with its full namespace, which fixes TotalEarnings to the
        /// OnboardCrewing overview type whatever else the imported namespaces hold.
        /// </summary>
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.OnboardCrewing.AccountTransactionAmountOverview> TotalEarnings { get; set; }
        [DataMember]
        public CashAccountOverview TotalSpending { get; set; }
        [DataMember]
        public string VesselBaseCurrency { get; set; }
        [DataMember]
        public DateTime? VesselBuiltDate { get; set; }
        [DataMember]
        public string VesselCoyId { get; set; }
        [DataMember]
        public string VesselDescription { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public decimal? CIIAttainedValue { get; set; }
        [DataMember]
        public string CIIRatingColor { get; set; }
        [DataMember]
        public string CIIRatingGrade { get; set; }
        /// <summary>
        /// Unlike CIIAttainedValue and RightShipValue, this is a plain decimal, so an unset rating
        /// reads as 0 rather than null.
        /// </summary>
        [DataMember]
        public decimal CIIRatingValue { get; set; }
        [DataMember]
        public string GHGRating { get; set; }
        [DataMember]
        public string GHGRatingBackgroundColor { get; set; }
        [DataMember]
        public string GHGRatingFontColor { get; set; }
        [DataMember]
        public string PLKIDRecordType { get; set; }
        [DataMember]
        public decimal? RightShipValue { get; set; }
        [DataMember]
        public string VoiRatingColor { get; set; }
        [DataMember]
        public string VoiRatingId { get; set; }
        [DataMember]
        public string VoiRatingImpact { get; set; }
        [DataMember]
        public int? VoiRatingValue { get; set; }
    }
}

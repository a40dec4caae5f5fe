/*
 * Management record for a vessel that gathers its management type and period, owners, offices,
 * limits, invoice type, services, responsibilities and fleet groups into one serializable object.
 * Many facts appear more than once: as plain ids, names and dates such as OwnerId,
 * ManagementStartDate and VesselLimit, again under a Welneren prefix such as WelnerenOwner,
 * WelnerenManageStart and WelnerenAuthVesselLimit, and for owners a third time as CompanyDetails
 * objects. No member derives from another, so each copy is filled and read on its own and the
 * copies may disagree.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    /// <summary>
    /// There are no initializers, so the lists and ShipMoneyDetails are null unless the sender
    /// included them.
    /// </summary>
    [DataContract]
    public class VesselManagementDetail

    {
        /// <summary>
        /// VesId further down is a separate string member; setting one does not set the other.
        /// </summary>
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesselManagementVesselName { get; set; }
        [DataMember]
        public string VesselManagementId { get; set; }
        /// <summary>
        /// Type id and display text travel as two independent strings.
        /// </summary>
        [DataMember]
        public string VesselManagementTypeId { get; set; }
        [DataMember]
        public string VesselManagementType { get; set; }
        /// <summary>
        /// The wire name comes from the property name. Renaming either of these date properties
        /// changes the contract that clients match on.
        /// </summary>
        [DataMember]
        public DateTime? VesselManagemetEndDate { get; set; }
        [DataMember]
        public DateTime? VesselManagemetStartDate { get; set; }
        /// <summary>
        /// These names sit beside the separate OwnerId, BeneficiaryOwnerId and RegisteredOwnerId
        /// members further down. Each pair is set on its own.
        /// </summary>
        [DataMember]
        public string OwnerName { get; set; }
        [DataMember]
        public string BeneficiaryOwnerName { get; set; }
        [DataMember]
        public string RegisteredOwnerName { get; set; }
        #region
        /// <summary>
        /// Each child item repeats its own VesselManagementId field.
        /// </summary>
        [DataMember]
        public List<VesselOfficeServiceDetail> Services { get; set; }
        #endregion
        /// <summary>
        /// Like Services, a list that stays null when not sent; VesselResponsibilityServices
        /// further down is a different list of another element type.
        /// </summary>
        [DataMember]
        public List<VesselResponsibilityServiceDetail> Responsibilities { get; set; }

        #region
        /// <summary>
        /// An empty list serializes as an empty element while null serializes as nil, so receivers
        /// can tell the two apart.
        /// </summary>
        [DataMember]
        public List<FleetGroupDetail> FleetGroups { get; set; }
        /// <summary>
        /// The limits are nullable decimals, so a missing limit is null rather than zero.
        /// </summary>
        [DataMember]
        public decimal? VesselLimit { get; set; }
        [DataMember]
        public decimal? OfficeLimit { get; set; }
        /// <summary>
        /// Level1 to Level3 limits have counterparts WelnerenAuthLevel1 to WelnerenAuthLevel3 near
        /// the end of the class, held separately.
        /// </summary>
        [DataMember]
        public decimal? Level1Limit { get; set; }
        [DataMember]
        public decimal? Level2Limit { get; set; }
        [DataMember]
        public decimal? Level3Limit { get; set; }
        [DataMember]
        public decimal? ClientLimit { get; set; }
        /// <summary>
        /// These ids have CompanyDetails counterparts further down, VesselOwner,
        /// VesselBeneficiaryOwner and VesselRegisteredOwner, which are set independently.
        /// </summary>
        [DataMember]
        public string OwnerId { get; set; }
        [DataMember]
        public string BeneficiaryOwnerId { get; set; }
        [DataMember]
        public string RegisteredOwnerId { get; set; }
        [DataMember]
        public string ManagingOfficeId { get; set; }
        [DataMember]
        public string CoordinatingOfficeId { get; set; }
        /// <summary>
        /// ManagementEstimatedStartDate and the WelnerenManEstdate members further down are
        /// separate properties with related names.
        /// </summary>
        [DataMember]
        public DateTime? EstimatedManagementStartDate { get; set; }
        [DataMember]
        public DateTime? EstimatedManagementEndDate { get; set; }
        /// <summary>
        /// PurchaseStartDate and the WelnerenPurch members further down are separate properties
        /// with related names.
        /// </summary>
        [DataMember]
        public DateTime? VesselProcurementEndDate { get; set; }
        [DataMember]
        public DateTime? VesselProcurementStartDate { get; set; }
        [DataMember]
        public string ContractingCompany { get; set; }
        [DataMember]
        public string VesselImportProgram { get; set; }
        /// <summary>
        /// WelnerenAlternativeCode and WelnerenAuxcode further down are counterparts of these two
        /// codes, set independently.
        /// </summary>
        [DataMember]
        public string AlternateCode { get; set; }
        [DataMember]
        public string AuxiliaryCode { get; set; }
        /// <summary>
        /// CompanyGroupEffectiveClient near the end carries a client as a CompanyDetails object,
        /// apart from this id and name pair.
        /// </summary>
        [DataMember]
        public string EffectiveGroupClientId { get; set; }
        [DataMember]
        public string EffectiveGroupClientName { get; set; }
        /// <summary>
        /// The only account date in this contract, so no start date accompanies it.
        /// </summary>
        [DataMember]
        public DateTime? AccountEndDate { get; set; }
        /// <summary>
        /// Null means the value was not supplied, which is not the same as false.
        /// </summary>
        [DataMember]
        public bool? FundingRequired { get; set; }
        #endregion
        /// <summary>
        /// A single nested object, which is null when the sender left it out.
        /// </summary>
        [DataMember]
        public VesselManagementShipMoneyDetails ShipMoneyDetails { get; set; }
        [DataMember]
        public string VlkInvoiceTypeId { get; set; }
        [DataMember]
        public string VlkInvoiceType { get; set; }
        /// <summary>
        /// Nullable like the other limits above.
        /// </summary>
        [DataMember]
        public decimal? FreightLimit { get; set; }
        /// <summary>
        /// Fully qualified because the element type lives outside this namespace; it is a different
        /// member from Services above.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.DtoClasses.VesselTypes.VesselManagementDetailTypes.VesselOfficeService> VesselOfficeServices { get; set; }
        /// <summary>
        /// Element type comes from the Sdcontracts namespace and is kept apart from
        /// Responsibilities above.
        /// </summary>
        [DataMember]
        public List<Sdcontracts.DtoClasses.VesselResponsibilityService> VesselResponsibilityServices { get; set; }
        /// <summary>
        /// The first of the Welneren-prefixed members, each independent of the unprefixed fields
        /// above.
        /// </summary>
        [DataMember]
        public decimal? WelnerenAuthOfficeLimit { get; set; }
        [DataMember]
        public string BeneficiaryOwner { get; set; }
        /// <summary>
        /// These sit alongside VesselManagemetStartDate and EstimatedManagementStartDate above as
        /// unrelated properties.
        /// </summary>
        [DataMember]
        public DateTime? ManagementEstimatedStartDate { get; set; }
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        /// <summary>
        /// Owner, RegisteredOwner and BeneficiaryOwner are strings, separate from the OwnerName
        /// family and the CompanyDetails members below.
        /// </summary>
        [DataMember]
        public string Owner { get; set; }
        [DataMember]
        public DateTime? PurchaseStartDate { get; set; }
        [DataMember]
        public string RegisteredOwner { get; set; }
        [DataMember]
        public string VesselManagementOfficeType { get; set; }
        [DataMember]
        public string VesselManagementOfficeTypeId { get; set; }
        [DataMember]
        public string VmoId { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
        /// <summary>
        /// System.DateTime? is the same type as DateTime? used elsewhere, so the full qualification
        /// changes nothing on the wire.
        /// </summary>
        [DataMember]
        public System.DateTime? WelnerenManEstdateEnd { get; set; }
        [DataMember]
        public System.DateTime? WelnerenManEstdateStart { get; set; }
        [DataMember]
        public System.DateTime? WelnerenManageEnd { get; set; }
        [DataMember]
        public System.DateTime? WelnerenManageStart { get; set; }
        [DataMember]
        public System.DateTime? WelnerenPurchEnd { get; set; }
        [DataMember]
        public System.DateTime? WelnerenPurchStart { get; set; }
        [DataMember]
        public string WelnerenVesselName { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string WelnerenAlternativeCode { get; set; }
        [DataMember]
        public string WelnerenBenOwner { get; set; }
        [DataMember]
        public string WelnerenOwner { get; set; }
        [DataMember]
        public string WelnerenRegOwner { get; set; }
        [DataMember]
        public string WelnerenAuxcode { get; set; }
        /// <summary>
        /// CompanyDetails comes from the Purchasing contracts; each of these four members is null
        /// unless sent.
        /// </summary>
        [DataMember]
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails VesselBeneficiaryOwner { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails VesselOwner { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails VesselRegisteredOwner { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails CompanyGroupEffectiveClient { get; set; }
        /// <summary>
        /// System.Decimal? equals decimal?, so these serialize like the limits above.
        /// </summary>
        [DataMember]
        public System.Decimal? WelnerenAuthLevel1 { get; set; }
        [DataMember]
        public System.Decimal? WelnerenAuthLevel2 { get; set; }
        [DataMember]
        public System.Decimal? WelnerenAuthLevel3 { get; set; }
        [DataMember]
        public System.Decimal? WelnerenAuthVesselLimit { get; set; }
    }
}

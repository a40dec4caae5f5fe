/*
 * Lists company types, each member tagged with a RechargeRecoveryType. Numbers come from position:
 * members count up from 0 at Supplier, four later members get explicit numbers from 265 that match
 * that count, and the last two continue it to 270. Any stored or compared integer therefore
 * depends on the order of the lines. Many names are variants of one another that differ only by
 * letter case, an underscore or a plural, and each variant is its own member with its own number
 * and TypeCode.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    /// <summary>
    /// The kinds of company. The members carry no EnumValueData, so a member's key (the company
    /// type sent to and compared with the server) is its name; its RechargeRecoveryType TypeCode, the
    /// recharge or recovery type stored on a ledger or invoice line, is that same name.
    /// </summary>
    public enum CompanyTypeEnum
    {
        /// <summary>
        /// Supplier is 0, so default(CompanyTypeEnum), and any field of this type that is never
        /// set, reads as Supplier rather than Undefined (20) or Unknown (92). The TypeCode is a
        /// separate string literal, so renaming a member leaves its TypeCode as it was and the two
        /// then no longer match.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "Supplier")]
        Supplier,
        /// <summary>
        /// Client is 1, while Clients (23) and CLIENT (124) are separate members, so matching one
        /// of these names does not find the others.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "Client")]
        Client,
        [RechargeRecoveryType(TypeCode = "Vessel")]
        Vessel,
        /// <summary>
        /// Owner (3), Owners (39) and OWNER (76) are three members, so a lookup by TypeCode must
        /// use the exact string of the one it wants.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "Owner")]
        Owner,
        /// <summary>
        /// Agent (4) and AGENT (48) differ only in case. An ordinal comparison keeps them apart,
        /// but a case-insensitive parse or match of "agent" fits both and cannot tell which is
        /// meant.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "Agent")]
        Agent,
        [RechargeRecoveryType(TypeCode = "Office")]
        Office,
        [RechargeRecoveryType(TypeCode = "Customer")]
        Customer,
        [RechargeRecoveryType(TypeCode = "Hull")]
        Hull,
        [RechargeRecoveryType(TypeCode = "Charterer")]
        Charterer,
        [RechargeRecoveryType(TypeCode = "RegisteredOwner")]
        RegisteredOwner,
        [RechargeRecoveryType(TypeCode = "Yard")]
        Yard,
        /// <summary>
        /// Broker is 11 and BROKER is 51, and the same case-only split holds for Manager (12) and
        /// MANAGER (71) below.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "Broker")]
        Broker,
        [RechargeRecoveryType(TypeCode = "Manager")]
        Manager,
        [RechargeRecoveryType(TypeCode = "AccountingCompany")]
        AccountingCompany,
        [RechargeRecoveryType(TypeCode = "BeneficialOwner")]
        BeneficialOwner,
        /// <summary>
        /// Entity (15) has no numeric link to EntityTechSupplierType (60) or LegalEntity (175), so
        /// only the exact name or TypeCode selects a member.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "Entity")]
        Entity,
        [RechargeRecoveryType(TypeCode = "Manning")]
        Manning,
        [RechargeRecoveryType(TypeCode = "Manufacturer")]
        Manufacturer,
        [RechargeRecoveryType(TypeCode = "Principal")]
        Principal,
        /// <summary>
        /// Shipyard (19), ShipyardCompany (41) and SHIP_YARD (269) are distinct members, and
        /// SHIP_YARD is numbered after the explicit block at the end.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "Shipyard")]
        Shipyard,
        /// <summary>
        /// Undefined is 20, not 0, so an unset value is not Undefined, and Unknown (92) and UNKNOWN
        /// (248) are two further members.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "Undefined")]
        Undefined,
        [RechargeRecoveryType(TypeCode = "VSHIPSOFFICE")]
        VSHIPSOFFICE,
        /// <summary>
        /// ClassSociety (22), ClassSocietyOld (54) and ClassificationSociety (133) each keep their
        /// own number and TypeCode.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "ClassSociety")]
        ClassSociety,
        [RechargeRecoveryType(TypeCode = "Clients")]
        Clients,
        [RechargeRecoveryType(TypeCode = "Company")]
        Company,
        /// <summary>
        /// GroupCompanies (25), EGroupCompany (151) and Group_Company (162) differ by letters or an
        /// underscore, so a search for one does not find another.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "GroupCompanies")]
        GroupCompanies,
        [RechargeRecoveryType(TypeCode = "INSURANCE")]
        INSURANCE,
        /// <summary>
        /// PIClub (27) and PiClub (29) differ only in the case of one letter. PAndIClub (78) and
        /// P_AndIClub (196) are two more spellings, each with its own number.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "PIClub")]
        PIClub,
        [RechargeRecoveryType(TypeCode = "Pandi")]
        Pandi,
        [RechargeRecoveryType(TypeCode = "PiClub")]
        PiClub,
        /// <summary>
        /// ShipOwner (30), VesselOwners (32) and VesselOwner (256) are separate members, so the
        /// plural and singular forms do not share a value.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "ShipOwner")]
        ShipOwner,
        [RechargeRecoveryType(TypeCode = "ShippingAgent")]
        ShippingAgent,
        [RechargeRecoveryType(TypeCode = "VesselOwners")]
        VesselOwners,
        [RechargeRecoveryType(TypeCode = "BankingCollectingAndDisbursing")]
        BankingCollectingAndDisbursing,
        [RechargeRecoveryType(TypeCode = "EffectiveGroupClient")]
        EffectiveGroupClient,
        [RechargeRecoveryType(TypeCode = "External")]
        External,
        [RechargeRecoveryType(TypeCode = "Fleet")]
        Fleet,
        [RechargeRecoveryType(TypeCode = "Group")]
        Group,
        [RechargeRecoveryType(TypeCode = "OilMajor")]
        OilMajor,
        [RechargeRecoveryType(TypeCode = "Owners")]
        Owners,
        /// <summary>
        /// SUPPLIER is 40 and Supplier is 0, while Suppliers is 239, so the three spellings carry
        /// three unrelated numbers.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "SUPPLIER")]
        SUPPLIER,
        [RechargeRecoveryType(TypeCode = "ShipyardCompany")]
        ShipyardCompany,
        [RechargeRecoveryType(TypeCode = "TechnicalManagement")]
        TechnicalManagement,
        [RechargeRecoveryType(TypeCode = "TechnicalManager")]
        TechnicalManager,
        /// <summary>
        /// ThirdParty (44), THIRD_PARTY (244) and ThirdPartyProvider (247) each have their own
        /// TypeCode, and the underscore form is a different string, not a variant of the same key.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "ThirdParty")]
        ThirdParty,
        [RechargeRecoveryType(TypeCode = "VesselManager")]
        VesselManager,
        [RechargeRecoveryType(TypeCode = "VesselOperator")]
        VesselOperator,
        [RechargeRecoveryType(TypeCode = "ADM")]
        ADM,
        [RechargeRecoveryType(TypeCode = "AGENT")]
        AGENT,
        [RechargeRecoveryType(TypeCode = "ALL")]
        ALL,
        [RechargeRecoveryType(TypeCode = "Agency")]
        Agency,
        [RechargeRecoveryType(TypeCode = "BROKER")]
        BROKER,
        [RechargeRecoveryType(TypeCode = "C")]
        C,
        [RechargeRecoveryType(TypeCode = "CM")]
        CM,
        [RechargeRecoveryType(TypeCode = "ClassSocietyOld")]
        ClassSocietyOld,
        [RechargeRecoveryType(TypeCode = "ClientOffice")]
        ClientOffice,
        [RechargeRecoveryType(TypeCode = "Contractee")]
        Contractee,
        [RechargeRecoveryType(TypeCode = "Contractor")]
        Contractor,
        [RechargeRecoveryType(TypeCode = "Custom")]
        Custom,
        [RechargeRecoveryType(TypeCode = "DRD")]
        DRD,
        [RechargeRecoveryType(TypeCode = "EntityTechSupplierType")]
        EntityTechSupplierType,
        [RechargeRecoveryType(TypeCode = "ExternalExaminer")]
        ExternalExaminer,
        [RechargeRecoveryType(TypeCode = "FleetUHRN")]
        FleetUHRN,
        [RechargeRecoveryType(TypeCode = "FreightForwarder")]
        FreightForwarder,
        [RechargeRecoveryType(TypeCode = "HULLMACHINERY")]
        HULLMACHINERY,
        [RechargeRecoveryType(TypeCode = "I")]
        I,
        /// <summary>
        /// InterCoGroup (66), InterCompanyGroup (68) and Intergroup (170) are separate members with
        /// separate TypeCodes.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "InterCoGroup")]
        InterCoGroup,
        [RechargeRecoveryType(TypeCode = "InterCoVesselCompany")]
        InterCoVesselCompany,
        [RechargeRecoveryType(TypeCode = "InterCompanyGroup")]
        InterCompanyGroup,
        [RechargeRecoveryType(TypeCode = "Invoicing")]
        Invoicing,
        /// <summary>
        /// MANAGEMENT_OFFICE (70), ManagementOffice (182) and Management_Office (183) are three
        /// strings for three members, so a lookup must keep both the case and the underscores.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "MANAGEMENT_OFFICE")]
        MANAGEMENT_OFFICE,
        [RechargeRecoveryType(TypeCode = "MANAGER")]
        MANAGER,
        [RechargeRecoveryType(TypeCode = "MG")]
        MG,
        [RechargeRecoveryType(TypeCode = "ManagementCompany")]
        ManagementCompany,
        [RechargeRecoveryType(TypeCode = "ODSCompany")]
        ODSCompany,
        [RechargeRecoveryType(TypeCode = "OP")]
        OP,
        [RechargeRecoveryType(TypeCode = "OWNER")]
        OWNER,
        [RechargeRecoveryType(TypeCode = "OwningCompany")]
        OwningCompany,
        [RechargeRecoveryType(TypeCode = "PAndIClub")]
        PAndIClub,
        [RechargeRecoveryType(TypeCode = "PR")]
        PR,
        [RechargeRecoveryType(TypeCode = "Personnel")]
        Personnel,
        [RechargeRecoveryType(TypeCode = "PortAgency")]
        PortAgency,
        [RechargeRecoveryType(TypeCode = "RI")]
        RI,
        [RechargeRecoveryType(TypeCode = "SHIP_OPERATOR")]
        SHIP_OPERATOR,
        [RechargeRecoveryType(TypeCode = "ShipForLocalServices")]
        ShipForLocalServices,
        [RechargeRecoveryType(TypeCode = "ShipForWorldwilde")]
        ShipForWorldwilde,
        /// <summary>
        /// ShipManager (86), ShipManagement (227) and Shipmanager (229) differ by a suffix or by
        /// the case of one letter.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "ShipManager")]
        ShipManager,
        [RechargeRecoveryType(TypeCode = "ShipRepairer")]
        ShipRepairer,
        [RechargeRecoveryType(TypeCode = "Signatory")]
        Signatory,
        [RechargeRecoveryType(TypeCode = "SupplyAgent")]
        SupplyAgent,
        [RechargeRecoveryType(TypeCode = "TM")]
        TM,
        [RechargeRecoveryType(TypeCode = "UnderwriterHullMachineryLead")]
        UnderwriterHullMachineryLead,
        /// <summary>
        /// Unknown is 92 and UNKNOWN is 248, and Vendor (95) and VENDOR (249) below follow the same
        /// case-only split.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "Unknown")]
        Unknown,
        [RechargeRecoveryType(TypeCode = "V")]
        V,
        [RechargeRecoveryType(TypeCode = "VS")]
        VS,
        [RechargeRecoveryType(TypeCode = "Vendor")]
        Vendor,
        [RechargeRecoveryType(TypeCode = "VesselManagementOffice")]
        VesselManagementOffice,
        [RechargeRecoveryType(TypeCode = "VesselProvider")]
        VesselProvider,
        [RechargeRecoveryType(TypeCode = "br")]
        br,
        [RechargeRecoveryType(TypeCode = "cl")]
        cl,
        [RechargeRecoveryType(TypeCode = "fl")]
        fl,
        [RechargeRecoveryType(TypeCode = "AA")]
        AA,
        [RechargeRecoveryType(TypeCode = "AR")]
        AR,
        [RechargeRecoveryType(TypeCode = "AccountCompany")]
        AccountCompany,
        [RechargeRecoveryType(TypeCode = "AccountingOnly")]
        AccountingOnly,
        [RechargeRecoveryType(TypeCode = "AgentCrewing")]
        AgentCrewing,
        [RechargeRecoveryType(TypeCode = "AgentCustomer")]
        AgentCustomer,
        [RechargeRecoveryType(TypeCode = "AgentVendor")]
        AgentVendor,
        [RechargeRecoveryType(TypeCode = "ApplicationCustomer")]
        ApplicationCustomer,
        [RechargeRecoveryType(TypeCode = "AuditAndInspection")]
        AuditAndInspection,
        [RechargeRecoveryType(TypeCode = "Authority")]
        Authority,
        [RechargeRecoveryType(TypeCode = "Bank")]
        Bank,
        [RechargeRecoveryType(TypeCode = "BankAccount")]
        BankAccount,
        [RechargeRecoveryType(TypeCode = "BankInsuranceCo")]
        BankInsuranceCo,
        [RechargeRecoveryType(TypeCode = "BareboatCharterer")]
        BareboatCharterer,
        [RechargeRecoveryType(TypeCode = "Belvito")]
        Belvito,
        /// <summary>
        /// BeneficiaryOwner (116) and BeneficialOwner (14) are different members with different
        /// numbers despite their near-identical names.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "BeneficiaryOwner")]
        BeneficiaryOwner,
        [RechargeRecoveryType(TypeCode = "BillableByArrangement")]
        BillableByArrangement,
        [RechargeRecoveryType(TypeCode = "Bimco")]
        Bimco,
        /// <summary>
        /// Both is 119, and BOTH, declared at the end, is 270.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "Both")]
        Both,
        [RechargeRecoveryType(TypeCode = "Branch")]
        Branch,
        [RechargeRecoveryType(TypeCode = "Builder")]
        Builder,
        [RechargeRecoveryType(TypeCode = "CA")]
        CA,
        [RechargeRecoveryType(TypeCode = "CLASSSURVEYOR")]
        CLASSSURVEYOR,
        [RechargeRecoveryType(TypeCode = "CLIENT")]
        CLIENT,
        [RechargeRecoveryType(TypeCode = "CREW_MANAGEMENT")]
        CREW_MANAGEMENT,
        [RechargeRecoveryType(TypeCode = "CREW_PROVIDER")]
        CREW_PROVIDER,
        [RechargeRecoveryType(TypeCode = "CUS_ID")]
        CUS_ID,
        [RechargeRecoveryType(TypeCode = "CargoCustomer")]
        CargoCustomer,
        [RechargeRecoveryType(TypeCode = "ChargeSupplier")]
        ChargeSupplier,
        [RechargeRecoveryType(TypeCode = "ChemicalMajor")]
        ChemicalMajor,
        [RechargeRecoveryType(TypeCode = "Classification")]
        Classification,
        [RechargeRecoveryType(TypeCode = "ClassificationCo")]
        ClassificationCo,
        [RechargeRecoveryType(TypeCode = "ClassificationSociety")]
        ClassificationSociety,
        [RechargeRecoveryType(TypeCode = "ClientOfficeCode")]
        ClientOfficeCode,
        [RechargeRecoveryType(TypeCode = "CompanyStaff")]
        CompanyStaff,
        [RechargeRecoveryType(TypeCode = "Contact")]
        Contact,
        [RechargeRecoveryType(TypeCode = "Corporate")]
        Corporate,
        [RechargeRecoveryType(TypeCode = "Creditors")]
        Creditors,
        [RechargeRecoveryType(TypeCode = "Crew")]
        Crew,
        [RechargeRecoveryType(TypeCode = "CrewAccidentInsurance")]
        CrewAccidentInsurance,
        [RechargeRecoveryType(TypeCode = "CrewAgent")]
        CrewAgent,
        /// <summary>
        /// Customers (142) and Customer (6) differ only by the plural, and each is its own member.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "Customers")]
        Customers,
        [RechargeRecoveryType(TypeCode = "DOC")]
        DOC,
        [RechargeRecoveryType(TypeCode = "DPAdivisor")]
        DPAdivisor,
        [RechargeRecoveryType(TypeCode = "Delete")]
        Delete,
        [RechargeRecoveryType(TypeCode = "Department")]
        Department,
        [RechargeRecoveryType(TypeCode = "DirectRecovery")]
        DirectRecovery,
        [RechargeRecoveryType(TypeCode = "DistributorVendor")]
        DistributorVendor,
        [RechargeRecoveryType(TypeCode = "DrydocksAgent")]
        DrydocksAgent,
        [RechargeRecoveryType(TypeCode = "DualPurpose")]
        DualPurpose,
        [RechargeRecoveryType(TypeCode = "EGroupCompany")]
        EGroupCompany,
        [RechargeRecoveryType(TypeCode = "ESMSupplier")]
        ESMSupplier,
        [RechargeRecoveryType(TypeCode = "EXECUTIVECALLDETAILS")]
        EXECUTIVECALLDETAILS,
        [RechargeRecoveryType(TypeCode = "EvraToCustomer")]
        EvraToCustomer,
        [RechargeRecoveryType(TypeCode = "EvraToCustomerApprovedAgent")]
        EvraToCustomerApprovedAgent,
        [RechargeRecoveryType(TypeCode = "Finance")]
        Finance,
        [RechargeRecoveryType(TypeCode = "FinanceCreditors")]
        FinanceCreditors,
        [RechargeRecoveryType(TypeCode = "FleetManager")]
        FleetManager,
        [RechargeRecoveryType(TypeCode = "ForwardingAgent")]
        ForwardingAgent,
        [RechargeRecoveryType(TypeCode = "Freight")]
        Freight,
        [RechargeRecoveryType(TypeCode = "GlobalOffice")]
        GlobalOffice,
        [RechargeRecoveryType(TypeCode = "Group_Company")]
        Group_Company,
        [RechargeRecoveryType(TypeCode = "HOB")]
        HOB,
        [RechargeRecoveryType(TypeCode = "HOST")]
        HOST,
        [RechargeRecoveryType(TypeCode = "HeadOffice")]
        HeadOffice,
        [RechargeRecoveryType(TypeCode = "HomeOffice")]
        HomeOffice,
        [RechargeRecoveryType(TypeCode = "INS_COM")]
        INS_COM,
        [RechargeRecoveryType(TypeCode = "ISM")]
        ISM,
        [RechargeRecoveryType(TypeCode = "IndependentCommercialAgent")]
        IndependentCommercialAgent,
        [RechargeRecoveryType(TypeCode = "Intergroup")]
        Intergroup,
        [RechargeRecoveryType(TypeCode = "IntergroupSupplier")]
        IntergroupSupplier,
        [RechargeRecoveryType(TypeCode = "Inventory")]
        Inventory,
        [RechargeRecoveryType(TypeCode = "InventoryLocation")]
        InventoryLocation,
        [RechargeRecoveryType(TypeCode = "InvoicingSupplier")]
        InvoicingSupplier,
        [RechargeRecoveryType(TypeCode = "LegalEntity")]
        LegalEntity,
        [RechargeRecoveryType(TypeCode = "LicenseSupport")]
        LicenseSupport,
        [RechargeRecoveryType(TypeCode = "LocalOffice")]
        LocalOffice,
        /// <summary>
        /// MANAGEMENT (178), Management (180) and Management2nd (181) are three members, and the
        /// first two differ only in case.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "MANAGEMENT")]
        MANAGEMENT,
        [RechargeRecoveryType(TypeCode = "Maintainer")]
        Maintainer,
        [RechargeRecoveryType(TypeCode = "Management")]
        Management,
        [RechargeRecoveryType(TypeCode = "Management2nd")]
        Management2nd,
        [RechargeRecoveryType(TypeCode = "ManagementOffice")]
        ManagementOffice,
        [RechargeRecoveryType(TypeCode = "Management_Office")]
        Management_Office,
        [RechargeRecoveryType(TypeCode = "ManagerOwner")]
        ManagerOwner,
        [RechargeRecoveryType(TypeCode = "ManningAgent")]
        ManningAgent,
        [RechargeRecoveryType(TypeCode = "Master")]
        Master,
        [RechargeRecoveryType(TypeCode = "MasterOwner")]
        MasterOwner,
        [RechargeRecoveryType(TypeCode = "MasterRefurbishService")]
        MasterRefurbishService,
        [RechargeRecoveryType(TypeCode = "NominatedSuperintendent")]
        NominatedSuperintendent,
        [RechargeRecoveryType(TypeCode = "OperationManager")]
        OperationManager,
        /// <summary>
        /// Other (191) and Others (192) are adjacent but distinct members with distinct TypeCodes.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "Other")]
        Other,
        [RechargeRecoveryType(TypeCode = "Others")]
        Others,
        [RechargeRecoveryType(TypeCode = "Own_Account")]
        Own_Account,
        [RechargeRecoveryType(TypeCode = "OwnerClientUser")]
        OwnerClientUser,
        [RechargeRecoveryType(TypeCode = "Ownership")]
        Ownership,
        [RechargeRecoveryType(TypeCode = "P_AndIClub")]
        P_AndIClub,
        [RechargeRecoveryType(TypeCode = "Port")]
        Port,
        [RechargeRecoveryType(TypeCode = "PortAgent")]
        PortAgent,
        [RechargeRecoveryType(TypeCode = "PortagentOffice")]
        PortagentOffice,
        [RechargeRecoveryType(TypeCode = "PreSupplier")]
        PreSupplier,
        [RechargeRecoveryType(TypeCode = "PrincipalManager")]
        PrincipalManager,
        /// <summary>
        /// Principle (202) is a different member from Principal (18), and each TypeCode is spelled
        /// as its own member name.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "Principle")]
        Principle,
        [RechargeRecoveryType(TypeCode = "QualityAssurance")]
        QualityAssurance,
        [RechargeRecoveryType(TypeCode = "RECOVERY_FROM_HOUSE")]
        RECOVERY_FROM_HOUSE,
        [RechargeRecoveryType(TypeCode = "Rental")]
        Rental,
        [RechargeRecoveryType(TypeCode = "RentalCompany")]
        RentalCompany,
        [RechargeRecoveryType(TypeCode = "RentalHireCompany")]
        RentalHireCompany,
        [RechargeRecoveryType(TypeCode = "RentalHireContractCompany")]
        RentalHireContractCompany,
        [RechargeRecoveryType(TypeCode = "RepairYard")]
        RepairYard,
        [RechargeRecoveryType(TypeCode = "Representative")]
        Representative,
        [RechargeRecoveryType(TypeCode = "SCM")]
        SCM,
        [RechargeRecoveryType(TypeCode = "SERVICE")]
        SERVICE,
        [RechargeRecoveryType(TypeCode = "SH")]
        SH,
        [RechargeRecoveryType(TypeCode = "SIA")]
        SIA,
        [RechargeRecoveryType(TypeCode = "SSCStore")]
        SSCStore,
        /// <summary>
        /// SUBCONTRACTOR (216) and SubContractor (232) differ only in case.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "SUBCONTRACTOR")]
        SUBCONTRACTOR,
        [RechargeRecoveryType(TypeCode = "SalesIntercompany")]
        SalesIntercompany,
        [RechargeRecoveryType(TypeCode = "Seafarer")]
        Seafarer,
        [RechargeRecoveryType(TypeCode = "SeafarerCompensationInsurance")]
        SeafarerCompensationInsurance,
        [RechargeRecoveryType(TypeCode = "SeafarerToBeReimbursed")]
        SeafarerToBeReimbursed,
        [RechargeRecoveryType(TypeCode = "SelfIssueLN")]
        SelfIssueLN,
        [RechargeRecoveryType(TypeCode = "ServiceCenter")]
        ServiceCenter,
        [RechargeRecoveryType(TypeCode = "ServiceCompaniesAndCalibrationLabs")]
        ServiceCompaniesAndCalibrationLabs,
        [RechargeRecoveryType(TypeCode = "ServiceProvider")]
        ServiceProvider,
        [RechargeRecoveryType(TypeCode = "Servicer")]
        Servicer,
        [RechargeRecoveryType(TypeCode = "ShipCargo")]
        ShipCargo,
        [RechargeRecoveryType(TypeCode = "ShipManagement")]
        ShipManagement,
        [RechargeRecoveryType(TypeCode = "ShipSupervisory")]
        ShipSupervisory,
        [RechargeRecoveryType(TypeCode = "Shipmanager")]
        Shipmanager,
        [RechargeRecoveryType(TypeCode = "ShippingCompany")]
        ShippingCompany,
        [RechargeRecoveryType(TypeCode = "Status")]
        Status,
        [RechargeRecoveryType(TypeCode = "SubContractor")]
        SubContractor,
        [RechargeRecoveryType(TypeCode = "SundryCreditors")]
        SundryCreditors,
        [RechargeRecoveryType(TypeCode = "SuperintendentOffice")]
        SuperintendentOffice,
        [RechargeRecoveryType(TypeCode = "SupplierBranch")]
        SupplierBranch,
        [RechargeRecoveryType(TypeCode = "SupplierBranchGroup")]
        SupplierBranchGroup,
        [RechargeRecoveryType(TypeCode = "SupplierMO")]
        SupplierMO,
        [RechargeRecoveryType(TypeCode = "Supplier_workshop")]
        Supplier_workshop,
        /// <summary>
        /// Suppliers is 239, apart from both Supplier (0) and SUPPLIER (40).
        /// </summary>
        [RechargeRecoveryType(TypeCode = "Suppliers")]
        Suppliers,
        [RechargeRecoveryType(TypeCode = "SupplyingCompany")]
        SupplyingCompany,
        [RechargeRecoveryType(TypeCode = "Surveyor")]
        Surveyor,
        /// <summary>
        /// Enum members are in scope throughout the enum body, so an unqualified System in a value
        /// initializer inside this enum names this member, not the namespace. Write global::System
        /// there instead.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "System")]
        System,
        [RechargeRecoveryType(TypeCode = "TECH")]
        TECH,
        [RechargeRecoveryType(TypeCode = "THIRD_PARTY")]
        THIRD_PARTY,
        [RechargeRecoveryType(TypeCode = "TechnicalCompany")]
        TechnicalCompany,
        [RechargeRecoveryType(TypeCode = "ThirPartyBody")]
        ThirPartyBody,
        [RechargeRecoveryType(TypeCode = "ThirdPartyProvider")]
        ThirdPartyProvider,
        [RechargeRecoveryType(TypeCode = "UNKNOWN")]
        UNKNOWN,
        [RechargeRecoveryType(TypeCode = "VENDOR")]
        VENDOR,
        [RechargeRecoveryType(TypeCode = "VSH")]
        VSH,
        [RechargeRecoveryType(TypeCode = "VShipbudgetMaintainer")]
        VShipbudgetMaintainer,
        [RechargeRecoveryType(TypeCode = "VendorSalesIntercmp")]
        VendorSalesIntercmp,
        [RechargeRecoveryType(TypeCode = "VesselAccounting")]
        VesselAccounting,
        [RechargeRecoveryType(TypeCode = "VesselCustomer")]
        VesselCustomer,
        [RechargeRecoveryType(TypeCode = "VesselNamedForSSOPurpose")]
        VesselNamedForSSOPurpose,
        [RechargeRecoveryType(TypeCode = "VesselOwner")]
        VesselOwner,
        [RechargeRecoveryType(TypeCode = "VesselSuppliers")]
        VesselSuppliers,
        [RechargeRecoveryType(TypeCode = "VesselUser")]
        VesselUser,
        [RechargeRecoveryType(TypeCode = "Victualler")]
        Victualler,
        [RechargeRecoveryType(TypeCode = "WELFARE")]
        WELFARE,
        [RechargeRecoveryType(TypeCode = "Warehouse")]
        Warehouse,
        [RechargeRecoveryType(TypeCode = "Yardexpense")]
        Yardexpense,
        /// <summary>
        /// deletecompany is 263 and deletecontact is 264, the last implicitly numbered members
        /// before the explicit block.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "deletecompany")]
        deletecompany,
        [RechargeRecoveryType(TypeCode = "deletecontact")]
        deletecontact,
        /// <summary>
        /// The explicit 265 equals the next implicit number, since deletecontact is 264, so the
        /// sequence has no gap or repeat now. Adding a member anywhere above moves deletecontact to
        /// 265. C# accepts the resulting duplicate value without error, so two names would then
        /// share one number.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "CU")]
        CU = 265,
        [RechargeRecoveryType(TypeCode = "EC")]
        EC = 266,
        [RechargeRecoveryType(TypeCode = "OA")]
        OA = 267,
        [RechargeRecoveryType(TypeCode = "OW")]
        OW = 268,
        /// <summary>
        /// Numbering resumes implicitly after 268, giving 269 here and 270 to BOTH. These two
        /// differ from Shipyard (19) and Both (119) only in case and an underscore.
        /// </summary>
        [RechargeRecoveryType(TypeCode = "SHIP_YARD")]
        SHIP_YARD,
        [RechargeRecoveryType(TypeCode = "BOTH")]
        BOTH,
    }
}

/*
 * Defines the identifiers for role-based actions in the vessel module, each a GUID-format string
 * constant named after the screen, tab or operation it guards. The class holds no logic and no
 * state; code elsewhere compares a user's granted rights against these values to decide whether to
 * show or enable an action. The constants are grouped by area (vessel details, engine and
 * generator trials and performance, management, eforms, craft movement), and the blank lines only
 * separate the groups.
 */
namespace EvraTo.Framework.Vessel
{
    /// <summary>
    /// Public, so other assemblies can use these values; since they are const, each value is copied
    /// into the referencing assembly at compile time, and a changed value only takes effect there
    /// after that assembly is rebuilt.
    /// </summary>
    public class RoleRightsBasedAction
    {
        /// <summary>
        /// Each value is a 36-character GUID in hyphenated form and must match the stored
        /// identifier of the right exactly; the text is opaque and carries no meaning of its own.
        /// </summary>
        public const string AddVessel = "03D392AF-083F-4A88-848B-D09C0B56D0D3";
        public const string EnableElevatedAccess = "395FA9B4-197E-4A96-812C-01A375FAADE8";
        public const string DeleteManagement = "56B01098-CDB5-4C21-A1A9-DF3E5F01536E";
        public const string EditVesselGeneralDetails = "D0FB61DD-0073-4DC0-AF84-A83EEF72DA3E";
        public const string EditVesselDimension = "623DFB68-C6F5-4116-A13D-0D7066DA972D";
        public const string AddVesselContactDetails = "E3E5FEE9-B78F-460D-8238-A8AA711CC3B9";
        public const string EditVesselContactDetails = "F8B6FD4C-7534-44A0-9070-3B9A996AED49";
        public const string DeleteVesselContactDetails = "5CB2BE71-4D6F-4883-A398-E6EE0AA4AE8D";
        public const string AddVesselManagementDetails = "E04D4BE5-2A74-408A-B786-A5D519810166";
        public const string EditVesselManagementDetails = "7D4A29AA-FC3C-43CD-B696-F94172BF5303";
        public const string EditPerformanceDetails = "01B347E5-4AD2-48E1-9711-5F6F8B0F4B5F";
        public const string ViewPerformanceTab = "66724DDC-5F6D-4C16-A602-D66E34C3D4A1";
        public const string ViewCrewTab = "639D77A0-EB8D-408F-8E76-976804B2915A";
        public const string ViewCargoTab = "FAC1E2F3-6325-4CCE-8655-D0CB1607E2B8";
        public const string ViewContractsTab = "FBB567CE-D9DC-41F2-8FBC-36E77EC6CA8B";
        public const string ViewInsuranceTab = "2127401D-7ACE-4DBD-B36B-258BFE3B1A7B";
        public const string EditCrewDetails = "7217FF38-463F-4B9E-B844-4BE5F01568A7";
        public const string EditConfiguration = "2E9CA297-3801-480D-80BC-6A7B89900900";
        public const string VesselManageFleet = "2FFDB8F8-5249-45E3-AABD-432B8D646517";
        public const string ViewGeneralArrangementTab = "CB1917B1-0E51-4EE8-9322-E48E7750B2A6";
        public const string EditGeneralArrangementDetails = "E95BE438-4922-4531-B51B-30D83EB8B75D";
        /// <summary>
        /// These two values are lowercase while the rest are uppercase; Guid.Parse gives the same
        /// Guid in either case, but an ordinal string comparison against an uppercase form would
        /// not match.
        /// </summary>
        public const string ViewMonthlyComparePerformance = "f9cc9696-485a-4549-b55a-43bc769195b0";
        public const string SetupEngineLogBook = "4467b464-74ee-46d5-80ae-ebcf4cb0059b";
        public const string AddEquipment = "7773C1AE-E6A9-43D4-BDE5-9B0F80937BA8";
        public const string EditEquipment = "A1B2084C-143D-44ED-9B4C-10840E14AB98";
        public const string DeleteEquipment = "4EA9D28F-4568-4A67-93D9-3BCA37A6C377";
        public const string AddGaDrawings = "C674F1A4-73EB-472E-8F00-02B94E951C1A";
        public const string DeleteGaDrawings = "06BCD9E9-416D-44E3-BB77-DD6EE4CD32A2";
        public const string EditVesselInsuranceDetail = "D5D529BA-13C2-4F38-A272-B34A8215FEF7";
        public const string VesselOverview = "44EFEB00-D410-492C-8E1D-D1E1BC578DE2";
        public const string EditContractTab = "5DC983EC-254C-41E8-8CF2-818F1B21A42D";
        public const string EditPropellerPitch = "9B0115D2-AA41-4206-8483-4FC61E9E1E94";

        /// <summary>
        /// Main engine trial rights are split into add, edit, delete, report and print actions,
        /// each with its own identifier, so each can be granted separately.
        /// </summary>
        public const string AddMainEngineTrial = "0F13F215-074C-4F8F-A8EA-28B75F6D1C94";
        public const string EditMainEngineTrial = "4C01B2D7-76F3-474A-BCF6-31E25A56A018";
        public const string DeleteMainEngineTrial = "EFCA91D2-AB21-4BCC-871F-F8FA492F03D2";
        public const string ViewReport_MainEngineTrial = "A3227BCC-6C63-4557-834A-1D25083B9843";
        public const string PrintTemplate_MainEngineTrial = "E2A56C0F-6FAE-43E3-8A30-3CE8AF27FA55";
        public const string PrintTrialDetails_MainEngineTrial = "CF3F67D4-F0FD-465D-B46E-B8905FBACBA5";

        public const string AddMainEngineMonthlyPerformance = "C56988BB-D2AF-48E1-AEB7-F57DD00765A8";
        public const string EditMainEngineMonthlyPerformance = "0A49B3BB-3D9A-47D8-AA4A-F9F6767E45BA";
        public const string DeleteMainEngineMonthlyPerformance = "B55FAA75-5C9F-45ED-A585-550A9FE61731";
        public const string ViewReport_MainEngineMonthlyPerformance = "0DB75E2A-DB07-4D99-9F55-ABF80A52C70D";
        public const string PrintTemplate_MainEngineMonthlyPerformance = "942C8329-833D-473F-B682-3D3AFD4CAADF";

        public const string AddMainGeneratorTrials = "6EF24DDE-FA6B-45D6-A027-084084F590C7";
        public const string EditMainGeneratorTrials = "863A140A-36DE-4663-AACF-42D8868610B9";
        public const string DeleteMainGeneratorTrials = "8BD084FF-3F11-498C-8B4B-C5A58A94EB1D";

        public const string AddMainGeneratorMonthlyPerformance = "BEA6ED2F-73A7-434C-AD1C-5980CC25F044";
        public const string EditMainGeneratorMonthlyPerformance = "1F458DCE-F33E-4155-8BCD-8D13E7404047";
        public const string DeleteMainGeneratorMonthlyPerformance = "A34EC0BF-CB67-4937-905C-E5A8B8760AA5";

        /// <summary>
        /// Tab visibility rights are separate from the add, edit and delete rights above, so a role
        /// may see a tab without being able to change its data.
        /// </summary>
        public const string MainEngineTrialsTab = "45AB6853-8A8C-4F9C-85C3-C6875A172A2A";
        public const string MainEngineMonthlyPerformanceTab = "44269257-907B-46AE-B1AC-D91D7EC67BD2";

        public const string MainGeneratorTrialTab = "56C53226-903D-4DFF-923D-17AE6C985E7B";
        public const string MainGeneratorMonthlyPerformanceTab = "78027E4F-DDA3-4BCE-B4E3-A937AA27F3B5";

        /// <summary>
        /// Setup and project cargo rights, each standing alone with no paired view or edit value.
        /// </summary>
        public const string RENTEVIASetup = "6F90CD8B-319F-497B-8D7B-570F43CC9FFD";
        public const string EditProjectCargoCheckBox = "2E402CB3-C23E-479F-8C36-2A4663DA333C";

        /// <summary>
        /// Vessel management rights cover client, details, service, responsibilities, authorisation
        /// and crew account sections separately.
        /// </summary>
        public const string ShowEffectiveGroupClient = "AF709949-1479-424C-85C7-3D44FD2251CA";
        public const string ManageNonTradingPeriod = "B5E658BD-0754-4ED3-BC96-4C451170354D";
        public const string AddEditNonTradingPeriod = "5C1AB9D5-21BC-4001-A308-2D7F83FC7547";
        public const string DeactivateNonTradingPeriod = "27AE5B1B-F47E-40F9-A8F1-5BFB650D5F16";
        public const string AddEditVesselImage = "5ED78E78-7DBE-4B77-843C-D1D0F9962C2B";
        public const string VesselManagementClient = "980E4518-4355-4CF6-AEEB-2B8DCC556131";
        public const string VesselManagementDetails = "AF2768F1-F89E-4C55-8DD4-8705EE660B98";
        public const string VesselManagementService = "A9D66E75-0855-4F65-B06A-5235D12E7525";
        public const string VesselManagementResponsibilities = "BD73BEE9-CE72-4844-984C-199CE4F656D5";
        public const string VesselManagementAuthorisation = "CBDC6648-38AA-4845-9890-943C4C5E710C";
        public const string VesselManagementCrewAccount = "9F2D9733-4BE5-4CC0-976D-7746DB232AD1";
        public const string AddEditProcEndDate = "676B4C48-9A7B-42E0-9D2F-91FC9514EC73";
        public const string VesselGeneralDetailSection = "C932D1DA-1952-4ADF-B10E-CB8FDBB9FC64";


        /// <summary>
        /// EForm rights mirror the eform texts: add, edit, delete, unlock and copy each have their
        /// own identifier.
        /// </summary>
        public const string AddEForm = "AAFE5E3B-0C03-4A25-B21D-933E842C150E";
        public const string EditEForm = "C509D516-90A6-4F9B-8DF6-9D1082BFB42D";
        public const string DeleteEForm = "8DA4D190-BEAA-40B2-A409-0455DA456431";
        public const string UnlockEform = "9DDB75C2-D6DE-4338-9081-1F68C83A724F";
        public const string CopyEForm = "A3F4BC94-63C4-472B-B75C-86C14DC79CED";
        public const string AddEditEstStartEndMgmtDate = "4D0C3F4E-7B55-47D6-85D8-2688C2CF4B42";
        public const string EquipmentRunOnMultipleFuelTypes = "51EB85A5-3A4D-4F69-98C8-88401D70150D";
        public const string EditCarDeckLoadAndDeckArea = "9D521E96-C09B-4C07-9710-55E339C53F54";
        public const string UpdateVesselManagementAttachment = "633F1FFD-FAA6-4163-A9F9-80043C364BA6";
        public const string ViewVesselManagementAttachment = "4093A581-F7BB-469F-A5CD-2A7035A6062E";

        public const string ViewResponsibilityServiceHistory = "D205B76D-55F0-427F-9758-23CF21CC3A20";
        public const string TransferToOfficeManagementService = "45AC1634-CED9-45A3-A0F6-932FF3AE8D37";
        public const string EditShipMoneySubAccount = "4E2D06D8-29F2-4C5A-9DB3-02E1E804544E";
        public const string VesselManagementShipMoneyTab = "F66004E7-9EEC-4C62-8697-A8F7CB274183";
        public const string AuthorizeContractDetails = "F4F2312D-77DA-4056-8E8B-E9FAEBAB471C";

        public const string VesselDetailsFuelSetup = "A404639D-AB93-4ACC-BA6A-090F7490ED4A";
        public const string VesselDetailListReport = "4DB6DE14-CB74-4AB1-932C-B244E7556A11";

        /// <summary>
        /// Here add and edit share one combined identifier with a separate view identifier, while
        /// the generator and engine groups above also keep separate add and edit identifiers, so
        /// both forms exist side by side.
        /// </summary>
        public const string AddEditGeneratorMonthlyPerformance = "7DE1895E-E277-449C-B601-059731D96570";
        public const string ViewGeneratorMonthlyPerformance = "5F75B690-6E69-4BB2-A061-AC3420B57EE7";

        public const string AddEditGeneratorTrail = "8B71A450-9B82-4119-8E6B-36293BE5AD08";
        public const string ViewGeneratorTrail = "33FB79AF-53A0-49B8-B2F6-A27EB9E6549F";
        public const string GeneratorPerformanceCurveTab = "F82E202C-4890-40E1-A640-7BDE4DEDB68B";

        public const string AddEditMainEngineMonthlyPerformance = "53A34031-C5B2-455A-9F8D-4082E42FC177";
        public const string MainEngineMonthlyPerformanceCurveTab = "3B078A96-C9D3-4E6B-8ED7-27D8C5A5775A";

        /// <summary>
        /// A combined add/edit identifier for main engine trials, separate from the add and edit
        /// values near the top of the class.
        /// </summary>
        public const string AddEditMainEngineTrial = "3E60F7B3-3F4D-4302-9B29-4CD9963E79A6";

        public const string LubeOilVesselSetup = "36E10FA6-BC7B-4330-A5D8-F4F8844EFEBF";

        public const string PrintGeneratorMonthlyPerformanceReport = "397E7350-FF2C-4E56-B527-9E02EB80E105";

        /// <summary>
        /// Craft rights split mapping unassigned crafts from updating a craft's movement.
        /// </summary>
        public const string MapUnassignedCrafts = "8B2E6586-218F-4B7F-A8DA-AE4ED41FBA7B";
        public const string UpdateCraftMovement = "1364959A-A565-42A1-8DDC-DD5055029A97";

        public const string PrintGeneratorTrialReport = "1E0C6F6C-CECB-4BE9-B751-7044568FC333";

        public const string AddEditFairplayVessel = "49AC3E32-D67A-4123-B8C5-3B3EE8845FA2";

        /// <summary>
        /// Removal and date-edit rights for management services and responsibilities, each
        /// independent of the add and view rights.
        /// </summary>
        public const string RemoveVesselManagementService = "6C7C99E9-38E9-4C33-9EA5-F45DC0054DC1";
        public const string RemoveVesselManagementResponsibilities = "BE0529FB-505C-4124-8FD6-112939310F6A";
        public const string EditServiceDate = "8F3EC879-AEF0-4976-B378-619B3FA7E010";
        public const string EditMappedFleet = "E707265A-956F-4043-A6E1-FC693E092C1D";
        public const string EditResponsibilityDates = "78D38AD0-BA06-48D3-856B-19722586C5E8";
        public const string ChangeResponsibility = "08015A56-0AF1-4FF8-B664-E63D16825EF6";

        /// <summary>
        /// A standalone right for vessel configuration, separate from EditConfiguration earlier in
        /// the class.
        /// </summary>
        public const string VesselConfiguration = "BF873E57-7384-41BF-A7E9-19BFDB3AD4F4";
    }
}

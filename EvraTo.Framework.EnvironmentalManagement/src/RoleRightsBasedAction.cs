/*
 * Holds a fixed catalogue of named rights for environmental-management actions as public string
 * constants, with no methods or state. Callers read the constants directly, and C# copies const
 * values into each calling assembly at compile time, so a changed value only takes effect once
 * dependents are rebuilt. The #region blocks only group names for reading and do not change the
 * compiled class. Rights for one record kind are often spread across several groups, so search by
 * record name before adding a new one.
 */
namespace EvraTo.Framework.EnvironmentalManagement
{
    /// <summary>
    /// C# lets constants be reached only through the class name, never through an instance, and
    /// this class declares nothing else.
    /// </summary>
    public class RoleRightsBasedAction
    {
        #region SEEMP

        // seemp
        public const string AddSeemp = "4E64E0BC-242B-4489-9F87-7CA352E34CCF";
        public const string DeleteSeemp = "843B7255-DD0F-47F8-BAF6-FA7AA96FFABD";
        //Seemp planning
        public const string SeempPlanning = "EEA1259B-1155-4626-9718-5C036AE934F3";
        public const string EmissionAndWastePlanning = "8646C136-609F-4A04-BFAD-AAC93A715744";
        #endregion

        #region Waste Discharge

        #region Cargo Waste
        /// <summary>
        /// This group holds only the edit right for cargo waste; the add and approve rights are
        /// declared further down as AddCargoWaste and ApproveCargoWaste.
        /// </summary>
        public const string EditCargoWasteRecord = "823A5109-FDB3-4BB2-ADDD-CC8CFBEFEB89";

        #endregion

        #region SewageSludgeWaste
        /// <summary>
        /// Edit right for sewage records; the add rights are three separate values below
        /// (AddSewageWaste, AddSewageBlackGreyWaste, AddSewageGreyWaste), and approval is
        /// ApproveSewageWaste.
        /// </summary>
        public const string EditSewageWasteRecord = "E320B833-76F0-4E01-B8C6-301496671FCE";

        #endregion
        #region GarbageRecord
        public const string EditGarbageWasteRecord = "B473B3DA-EFA3-4CDC-BEC0-C69DCDA0BF98";
        #endregion

        #region Sludge Record
        /// <summary>
        /// Sludge and oil each have their own edit right here and their own add right below,
        /// AddSludgeWaste and AddOilWaste.
        /// </summary>
        public const string EditSludgeWasteRecord = "B48D95D5-43A2-4EFC-80F4-16AADF9D417F";

        #endregion

        #region Oil Record
        public const string EditOilWasteRecord = "29EC777A-7921-4953-88C1-BFBA3A37C0FF";
        #endregion

        #region Ozone Deleting Substances (ODS Record)
        public const string EditOzoneDeletingSubstancesWasteRecord = "5606A028-77FE-45AE-B278-7C4C8RENTEVIA0912";

        #endregion
        #region Inadequate Port Facility

        /// <summary>
        /// Inadequate port facility entries get edit and delete here, while add, submit and approve
        /// are declared apart as AddInadequacy, SubmitInadequacy and ApproveInadequacy.
        /// </summary>
        public const string EditInadequatePortFacilityEntry = "F3D4DD8A-F880-4646-AF0A-E9D4E8FD906A";
        public const string DeleteInadequatePortFacilityEntry = "64970016-9817-4687-8DC4-16E25DA24E96";

        #endregion

        #region Record From Browser
        /// <summary>
        /// One delete constant covers discharge records here, whereas the edit constants above are
        /// declared per record kind.
        /// </summary>
        public const string DeleteWasteDischargeRecords = "407A9BBC-99AB-4053-9571-D5A8CDA7A8E5";
        public const string DeleteDischargeAttachment = "6622BD41-A3BC-4C61-AD67-9B8F2831F51F";

        #endregion

        /// <summary>
        /// Edit, delete and approve for advance notifications sit here inside the Waste Discharge
        /// group; the add right is AddAdvNotification and the submit right is SubmitNotification,
        /// both declared elsewhere.
        /// </summary>
        public const string EditAdvanceNotification = "06DD0E82-F585-49DF-8E1B-19624FC862F0";
        public const string DeleteAdvanceNotification = "41DC0003-C34F-4C41-85BD-AE155E462E2B";
        public const string ApproveAdvanceNotification = "5FB97F8B-A2DC-4A7F-A620-6A33C48A3E3D";

        #region RENTEVIA
        /// <summary>
        /// The RENTEVIA group holds only this approval; EditRENTEVIASteps, RenteviaEntry,
        /// RenteviaExit, AddRenteviaEntry, RenteviaSetup, PrintRentevia and DeleteRENTEVIA are all
        /// declared outside it.
        /// </summary>
        public const string ApproveRENTEVIAEntryAndExit = "D27384BC-9E2F-4377-8123-59F8A44DE492";
        #endregion

        /// <summary>
        /// Three submit rights, one each for discharge, notification and inadequacy, all still
        /// inside the Waste Discharge region.
        /// </summary>
        public const string SubmitDischarge = "A8F36EEC-DAA2-407A-AE80-7979D4E9AEDB";
        public const string SubmitNotification = "DA3A7989-F527-4840-84A4-FA6513ECE41C";
        public const string SubmitInadequacy = "F8E1C187-9102-499B-8F5D-E4E72781696A";

        /// <summary>
        /// Last constant in the Waste Discharge region; the add rights for the other waste kinds
        /// follow outside any region.
        /// </summary>
        public const string AddCargoWaste = "9A8154B2-88EA-4AEC-8138-A548B39B7340";
        #endregion

        public const string EditRENTEVIASteps = "0E47CFB5-A8E6-47BF-A191-E76727C13CF4";
        /// <summary>
        /// Maintenance log, recharge-repair and discharge-to-atmosphere add rights are three
        /// separate values, and none has an edit, approve or delete counterpart in this class.
        /// </summary>
        public const string AddEquipmentMaintenanceLog = "2D02F807-3EDC-41F8-BB7F-44E72EC68A48";
        public const string AddEquipmentRechargeRepair = "4B0F79EF-E2DA-474E-B2FF-45DE70C6BE84";
        public const string AddDischargeToAtmosphere = "05F11A39-576E-432F-8DB6-E18E6062CF7B";

        public const string AddSludgeWaste = "83D440C9-2134-46EB-919D-475DA6536CCB";
        public const string AddOilWaste = "389D2D1B-9371-42D7-9FA4-08635B0D2DB8";
        public const string AddSewageWaste = "D49FDBA5-45CA-447F-B108-C3B9A0775052";
        //Add Sewage
        public const string AddSewageBlackGreyWaste = "59C1776B-0AFA-46D4-84FB-5CD832760ACD";
        public const string AddSewageGreyWaste = "2DF13F50-5CC3-4EAD-BB55-17B350473917";
        public const string AddFailureWaste = "008CF9E2-D47C-4F95-A15F-D9CF7A727E71";
        public const string AdtalteFenWeeklyWaste = "31E28374-DF9F-4ADF-936E-73FD9FDB672F";
        public const string AddGarbageWaste = "2174ADEB-F717-4AF5-A36E-C95832499EC3";
        public const string AddBallastingWaste = "2DC79035-A6DA-4C4F-8536-57D0E958256F";
        public const string AddAdditionalOperationalWaste = "72437122-E464-4FB6-B9A4-413A2523748D";

        public const string AddDirtyBallastWaste = "8BD01ADD-8BF1-4942-A37A-F06710CD5C44";
        /// <summary>
        /// ODS has two add rights, one for the waste record and one for the gas supply log, besides
        /// ApproveODSWaste and the ODS record book rights near the end.
        /// </summary>
        public const string AddODSWaste = "863DF185-0D56-47E4-B1DD-7F457E57203F";
        public const string AddODSGasSupplyLog = "E6096EAD-82BF-424A-B97D-8BD9DC58021D";
        public const string AddInadequacy = "05BBF4DB-BDA2-4C12-A993-F87D39732630";

        public const string AddAdvNotification = "08C9810A-FC21-468E-9168-C678ECF9CBFC";

        /// <summary>
        /// Approval rights by waste kind; sludge and oil have no approve constant of their own
        /// here, only ApproveMachineryWaste exists.
        /// </summary>
        public const string ApproveCargoWaste = "93BF149C-3194-4A2F-A8D2-05B182AA7A71";
        public const string ApproveMachineryWaste = "82078CE1-524B-4325-8687-3CE25CDB819B";
        public const string ApproveSewageWaste = "366462B9-3400-49F6-ADE1-E6BD56850F7D";
        public const string ApproveGarbageWaste = "5CFA236D-E95C-43BF-ADCC-1E964A67CA76";
        public const string ApproveODSWaste = "E478E2FE-3842-44A3-8472-2EF47A6FF710";
        public const string ApproveInadequacy = "5160AA84-AAD6-4531-92FC-7BC1EB2FA3FC";

        public const string AddDischargeAttachments = "8BC22043-6B52-47D1-BB97-37C7C9385CE1";

        /// <summary>
        /// Change-over hours is its own right, distinct from the fuel change-over start and
        /// complete values and from ExitChangeOver.
        /// </summary>
        public const string AddChangeOverHours = "EA4EB966-06B4-4996-AE2C-6D6E8BBFFB73";

        #region Fuel ChangeOver


        public const string StartFuelChangeOver = "337F2B64-B6EE-4CAA-9DA8-D5427B2E907A";
        public const string CompleteFuelChangeOver = "C556F6A4-7F35-464F-A156-3FF798B4A069";


        #endregion


        /// <summary>
        /// RENTEVIA entry and exit rights are separate from AddRenteviaEntry and ApproveRENTEVIAEntryAndExit; each
        /// is checked on its own.
        /// </summary>
        public const string RenteviaEntry = "E5333A8C-8749-4362-83E3-36EB8135E365";
        public const string RenteviaExit = "91D51D93-7179-4381-965E-5D109D246DB7";

        public const string ExitChangeOver = "33B100C2-72BD-4960-A72C-7DD4A3D9A902";
        public const string AddRenteviaEntry = "BCF506AC-1FF6-4A75-B4C5-3FCB63F2834A";
        public const string ReportsInResponsibilities = "4446FD45-B400-47A1-A1A5-955AA26FA803";
        public const string RenteviaSetup = "E2E095A4-21A0-49DF-8BE3-DE2263078A3F";
        public const string PrintRentevia = "D7FB97FF-13EF-4CD2-A429-E2EDEB275870";
        public const string DeleteRENTEVIA = "190F3D41-46AD-404E-A88C-976AFC4FD8A9";
        #region EUMRV
        /// <summary>
        /// EU MRV has add, edit and delete plus a vessel-parameter right, which parallels
        /// SEEMPVesselParam declared just after this region.
        /// </summary>
        public const string AddEUMRV = "51E4DD2D-99BC-48F6-8155-6B81465D7A52";
        public const string EditEUMRV = "6A4CFC43-C144-490E-AC73-4FB939FB3895";
        public const string DeleteEUMRV = "08AEACC7-EEB0-4053-9EB0-7C53A7D65BB4";
        public const string EUMRVVesselParam = "AA06E297-4A45-4C95-BD4D-5A7858874F67";
        #endregion

        public const string SEEMPVesselParam = "9ACB0867-A123-4597-AF34-80831900E7BB";
        public const string ExportToXML = "B3B2D179-DACE-4EC3-8327-B8913C818F75";


        public const string MonitoringPlan = "C681BF56-208D-4B39-97A6-17A94CEB69B6";
        public const string DownloadEnvironmentLogbookReport = "7343AFCE-5634-45B7-BF39-052A31BDB93D";
        public const string EnvironmentLogbookSetup = "ACE4F272-9D09-4604-A99D-BB4240BF7511";
        public const string EnvironmentOfficeLogbookSetup = "1144A5AF-B6FE-4A5A-9CEF-0F1590D4EB30";
        public const string VesselDocument = "D30139FF-4C1D-4A06-BBF8-29F113C08B15";
        /// <summary>
        /// Record book approval: one constant per book, five in all (ORB Part A, ORB Part B,
        /// garbage, sewage, ODS), matched one to one by the reopen and sign-off sets that follow.
        /// </summary>
        public const string ApproveORBPartA = "EC7916BA-D2ED-4CA3-A984-FE7FDFF39F0F";
        public const string ApproveORBPartB = "876DB6CD-3B4F-4C85-A983-43173547E105";
        public const string ApproveGarbageRB = "F3F0EB55-17F4-46E8-8090-3171A183660D";
        public const string ApproveSewageRB = "34DC13D6-B915-4209-8837-2C43D344D529";
        public const string ApproveODSRB = "55ADB30F-0202-4933-8E4F-58EB0221896F";

        public const string ReopenORBPartA = "D194E852-1F73-452C-9306-0A323C8539CC";
        public const string ReopenORBPartB = "3D49E19F-E9C5-4D76-8D87-B2419B3A085A";
        public const string ReopenGarbageRB = "5E363CE6-1354-434B-A631-A7492CB6EBB7";
        public const string ReopenSewageRB = "3BBC8188-0532-49A2-A402-F1E14A42F651";
        public const string ReopenODSRB = "A24CEAEC-BE09-4A42-BC98-910A761B2DA5";

        /// <summary>
        /// Sign-off rights in the same book order, so each of the five books has three rights:
        /// approve, reopen and sign off.
        /// </summary>
        public const string SignOffORBPartA = "74612DB4-7E40-42C4-A1A1-B401D707AA9D";
        public const string SignOffORBPartB = "462E5CB0-916F-48F9-A869-7CF168C1F009";
        public const string SignOffGarbageRB = "379EA961-C345-489C-A9BB-C445AFCFCBC0";
        public const string SignOffSewageRB = "E84833A3-DD66-45E0-AC4B-783F9A6A9ECF";
        public const string SignOffODSRB = "0F0FF8A3-59F1-4C52-9A3E-EEAB24929F54";

        /// <summary>
        /// Water ballast gets the same approve, reopen and sign-off trio, declared after the books;
        /// the sign-off name is spelled Signoff rather than SignOff, which matters when searching.
        /// </summary>
        public const string ApproveWaterBallast = "8CDC9FDA-743E-4CA3-BDFB-204B65B72D0B";
        public const string ReopenWaterBallast = "C3A0F2D9-3D54-46BD-9137-43FDECC23302";
        public const string SignoffWaterBallast = "FE757EAC-C872-4035-BE27-3D0E03069D54";


    }
}

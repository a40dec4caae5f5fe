using System;

namespace EvraTo.Framework.PlannedMaintenance
{
    /// <summary>
    /// Each constant is the fixed identifier of one access right, and the rest of the program
    /// checks a user's role against these identifiers before it allows the matching action. Because
    /// these are const fields, C# copies each value into every assembly that uses it when that
    /// assembly is compiled. If a value changes here, every dependent project has to be rebuilt, or
    /// it will keep checking the old identifier.
    /// </summary>
    public class RoleRightsBasedAction
    {
        /// <summary>
        /// Once a role has been assigned a right, that right's value must not change. Role
        /// assignments that were stored against the old identifier would no longer match, and the
        /// action would be refused. To add a right, declare a new name with a newly generated GUID
        /// rather than reusing or editing an existing value.
        /// </summary>
        public const string AuthorisePLOrder = "58A9485F-A958-4A61-AE2A-9B7A4CA29734";
        public const string ReceiptOfOrder = "722CA198-2F56-47DD-A8F7-7C580A9DBA9F";
        public const string ClosePartialDeliveryOrder = "0828DAE4-C6E5-48E9-870B-BA2BC8F169C7";
        public const string CancelOrder = "6C09EAA8-CC7A-4759-BD4C-9044D2BA3078";
        public const string SavePendingCertificates = "E59F8BED-61FC-4F1C-9519-328033A5F594";
        public const string DeleteSparesFromPurchaseBasket = "6FDE9700-28A0-46F4-8782-3109CDF61D7B";
        public const string DeleteComponentsFromPurchaseBasket = "5889CB96-0BBF-4F50-B5E7-F21DDC21EB6C";
        public const string AddNewComponent = "E7B04859-FBF8-4E27-8465-51CE92AB7B5A";
        public const string EditComponent = "D086FD5F-7D47-48A3-8648-09E1D49D084C";
        public const string DeleteComponent = "07C4FACC-4A73-4ECF-BFDE-A572C78C7CE9";
        public const string CopyComponent = "598CD715-8A8C-4A3D-B179-6FCDFD14E561";
        public const string AddNewLocation = "385137C7-31C5-4A14-B282-5944F4B13ECC";
        public const string CompleteWO = "D685E3F0-6059-482C-914C-E6D8RENTEVIA5A5C4";
        public const string ReOpenWorkOrder = "499F24FF-A41C-4698-B03A-6C06C54EC5A0";
        public const string ReScheduleWorkOrder = "AC73FEA0-4BFB-429D-A6B6-D3B2BC566378";
        public const string ReviseRescheduleWorkOrder = "3AE16434-6D24-41B6-9373-BF85A33DF5E5";
        public const string ChangeResponsibility = "5E4AD29F-54D1-4917-A540-967425BC4A41";
        public const string RetrieveComponent = "40A2DB2C-0395-4C57-A8CC-1CB3709C18C1";
        public const string BulkImportOfSpares = "15DD9422-81A5-447E-B302-DBB8D153175A";
        public const string EditDefectGuaranteeClaim = "02D1AE79-46BC-4417-B4B9-BD2135B1AE45";
        public const string EditJobs = "2A4C2677-97F1-4496-A1A6-C6158657876C";
        public const string ToggleCriticality = "719A31A4-B539-4C48-8D7C-3496CC12BB42";
        public const string ToggleHSERequirements = "023BB7C7-AFE6-48E2-88EC-5E75BC56587C";
        public const string ToggleVesselApprover = "FED63376-8B68-4304-A2A6-969F0EA386D8";
        public const string ToggleOfficeApprover = "2895E150-1D02-40EF-83E2-D4032234552E";
        public const string ScheduleBasedOn = "6559AA8A-8192-465A-AC1C-91E194761273";
        public const string ToggleIntervalType = "1F5B0D4B-E200-4105-8770-4C2A34C4A5C0";
        public const string EditCalendar = "F2A3CE88-3E51-4D8D-9577-01AEABBA609A";
        public const string UnmapJobAndComponent = "295817A4-13B4-4C8A-A747-EBFB24DA122C";
        /// <summary>
        /// This right and ChangeSystemAreaInJobs are separate identifiers. A role can be allowed to
        /// change the system and area on components while being refused the same change on jobs, or
        /// the other way round.
        /// </summary>
        public const string ChangeSystemAreaInComponent = "6CD0D825-C909-47C7-AB78-350A0D1434AC"; //OMC-3055-Review change system and area role in Planned Maintenance
        public const string CriticalComponent = "5A7C0433-C33E-423C-8F26-CC148B32DC40";
        public const string CaptureCounterReading = "5CB82708-564B-40BE-8555-5C6012E3CDC3";
        public const string ActiveJobs = "2E186D5F-86CD-4639-B76A-630200E9AA89";
        public const string WarrantyInComponent = "002DD3E4-4E5F-495B-A49F-C5BC3626506A";
        public const string WarrantyEndDateInComponent = "F6C15AA3-EDE8-4EDE-BECC-3EE060774EF1";
        public const string AddJobs = "A28A4947-D663-4787-92DB-EA139961B4F3";
        public const string RetrieveJobs = "43528915-86F5-4DF0-A98A-9E2A8D0EEB32";
        public const string CreateCopyInJobs = "37C538F1-1FD6-4A2E-8842-3A17696C1562";
        public const string DeleteJobs = "41DFB6C0-8ABB-49F5-97E4-E5E22E80242E";
        public const string ChangeSystemAreaInJobs = "F28162CF-21B0-4C71-B227-C84B8944D49B"; //OMC-3055-Review change system and area role in Planned Maintenance
        public const string ShipsWorkOrderAccess = "5B3E2A28-1BDB-4A46-A8B0-5486AA8022B7"; //OMC-3098-Work order access defaults option in office Preferences
        public const string SparesUnitDropdown = "C7DA37F3-2D81-48B3-A4CC-1FFB19997AD6";//OMC-3262-Control "Unit" dropdown rights in Spares
        public const string SparesCriticalCheckbox = "A8A94B94-86FF-4C60-AAFB-3CD360891947";//OMC-2305-Control "Critical" flag for spares
        public const string UpdatePurchasingDetails = "49B1A539-B55C-4807-98CA-054036C3CDB5"; //4018-Ability to restrict updating Pending and in Procurement orders as per rights 
        public const string CanUpdateTechnicalMinimum = "62D7C196-B07E-4C10-A898-5AE79C47B4D3";
        public const string CanCaptureRevolutionsCounter = "6E930F95-CF9F-4B06-96AC-353C31904E19";//OMC-3265-Xnow - Rights to capture revolutions counter
        public const string ValidateInCatalogue = "AEA8B6BF-1E89-471B-A8AF-CF608BB6ACE4";
        public const string GenerateSpareBarcode = "2A656719-9A5A-4BDB-938E-35BAA05F5294";
        public const string ApproveRejectPendingRequest = "D9885A05-70CD-411E-BD2D-5FBAF977A0D5";
        /// <summary>
        /// This value and ReportWorkDone are in lower case, while the other identifiers are in
        /// upper case. An ordinal string comparison treats the two cases as different text, so keep
        /// each value exactly as it is stored.
        /// </summary>
        public const string MapJSA = "779e20d5-6e5b-41d7-b977-a63fb7dbca5e"; //OMC-5032-Add new right to "Map" Job/RA in JSA
        /// <summary>
        /// Lower-case like MapJSA. Any stored copy of this identifier has to be compared in a way
        /// that accepts its case.
        /// </summary>
        public const string ReportWorkDone = "06a27351-c8b5-40ab-b4d6-7906d8575803"; //OMC-3393-Add a new right in security group to allow crew to edit RWD
        public const string RequestEditWorkOrder = "038A1200-90EE-4BA6-A2D0-2513E2495210"; //OMC-4252-Add new right "Wor Order Plan - Overall" panel crew can request edit WO
        /// <summary>
        /// These rights cover single component tabs, and each one is its own identifier. Holding
        /// EditComponent does not by itself imply any of them, unless the checking code treats it
        /// that way.
        /// </summary>
        public const string EditComponentGeneralTab = "46F1C42F-464A-49D1-B6FF-4CD27D6799CA";
        public const string EditComponentParameterTab = "E8AB3BA6-104D-4BAC-A183-6633BB046FD4";
        public const string EditComponentPurchasingTab = "AAEC2F32-8E6C-4AC3-96FF-D2AD7C967CE9";
        public const string EditComponentMappedSparesTab = "9DCC3C92-6330-4ED1-9CB9-049107350115";
        public const string ViewComponentReliabilityDetail = "0BE9DCC7-C450-41EE-A21B-080728EFE8A6"; //4016-Option to restrict access of specific tab under Components
        /// <summary>
        /// Each of these is a separate identifier, so a role can hold any mix of them. Holding one
        /// grants none of the others.
        /// </summary>
        public const string PlannedForWorkOrder = "EF521E5F-306D-405E-89F1-55B8C3FB0C3F";
        public const string DeleteWorkOrder = "075FD45C-EC48-49D0-AC51-7667FB51EBB2"; //OMC-4834-Add a Security right "Delete Work Order"
        /// <summary>
        /// The reschedule request rights are split into cancel, acknowledge, awaiting approval and
        /// edit. This lets each step of a request be granted to different roles.
        /// </summary>
        public const string CancelRescheduleRequest = "E7850F3D-89B7-4EE6-89E5-DA0C129C5CAF"; //OMC - 2862
        public const string AcknowledgeRescheduleRequest = "743BA9CF-01FB-4342-9CC7-0106A3162D3E"; //OMC - 2862
        public const string AwaitingApproval = "7232346C-EF5B-4492-98E7-59DB1AD8349E"; //OMC - 2862
        public const string EditRescheduleRequest = "15C29F7E-64ED-4DA8-8295-76466B9D5F33"; //OMC - 2862
        public const string PendingComponent = "75E500AF-8599-4EB3-A9A9-5BDB07272871";
        public const string WorkBasketPendingRequest = "DF461DD3-D2C5-40D4-AE41-ED7350C6AD6D";
        public const string LandingPagePendingRequest = "5A75C691-E627-41EC-A7FF-2702DD7825AB";
        /// <summary>
        /// The vessel save buttons and the office save buttons have their own identifiers. The same
        /// screen can then be allowed on board and refused ashore, or the other way round.
        /// Components and jobs have separate pairs as well.
        /// </summary>
        public const string SaveOnVesselButton = "06E73B6D-B667-486A-AF11-98E5977E1DAA";
        public const string JobSaveOnVesselButton = "211469CF-A12E-47CA-A703-CB48E92255E6";
        public const string SaveOnOfficeButton = "4B95F2C1-764C-478F-99F4-5771A2B2E428";
        public const string JobSaveOnOfficeButton = "0B4AB7BC-0172-407D-A5FD-8120836A0211";
        public const string AddComponentButton = "0540A258-BE8F-4CEB-8635-EE7F3398050F";
        public const string AddJobButton = "5A6DCBC3-6CCA-4BB8-811D-0B9705FDFFA2";
        public const string FixEquipmentCodeCount = "17B7355C-0C96-4B70-8741-65E75444DDBD"; //OMC - 2793
        public const string SummaryReport = "ED0F9C5C-D7DC-4D5E-A0C9-D61E3A06A909"; //OMC 3264
        /// <summary>
        /// This right governs changes to the performance range on a work order.
        /// ReportPerformanceRangeWO is a different identifier.
        /// </summary>
        public const string EditMaintenanceDetails = "2B814130-FFFB-4D7B-B499-C0C332E5F0FB";  // Amend Performance Range in Work Order
        public const string PostponeWorkOrder = "9430905B-979F-4DFB-9FC8-69BD292724EC";
        public const string DeleteStockLocationDetail = "BEAE1403-1024-4678-A1AC-01C2F14898BD"; //OMC - 2780
        public const string SpareForecast = "9FB29639-8335-4D9B-A27A-0CCD0556BE94"; //OMC - 2781
        public const string CalculateBurnRate = "115E6700-1593-47E6-9BC3-55BE182AB119"; //OMC - 2782
        public const string UpdateParentMeter = "3417B951-F5AD-4454-B733-B77661816D4F"; //OMC - 2783
        public const string DisconnectParentMeter = "E4AE1B03-3289-4172-A7E7-3048E05CE2C6"; //OMC - 2784
        public const string ResetMeter = "A871EC1E-1B25-46A6-9986-D83A323EDE46"; //OMC - 2785
        public const string ResetMeterCalibration = "D50E71B4-8ED3-4A75-AFFA-324C370DCAB5"; //OMC - 2786
        public const string UpdateHistoricalCounterReading = "79FC01DF-E912-4B9D-A89F-B71836DD7B19"; //OMC - 2787
        public const string RejectWorkOrder = "BF04B473-B189-40AB-B706-670B4D579AE2"; // OMC - 2935
        public const string AcknowledgeRejectedRWD = "1DE6FB28-F971-4650-BB66-1200601C7371";
        public const string SpareSerialNumberMoveLocation = "ACC15FAF-7903-4DE5-B50C-3889219F13B3";
        public const string SpareSerialNumberGoToPendingCertificates = "A4F9741C-C9AE-4C4B-8F10-5C4B54A51287";
        public const string ReportPerformanceRangeWO = "46B635DC-24D6-44B1-B471-E653CB375FF7";
        public const string HDMEditReportWorkDone = "A91EF71E-D767-4E22-AD3F-F77CEE3F0A2F";
        
        // Work order plan - PMS builder right
        public const string PMSBuilderInComponents = "A5430AF3-C6D7-4B47-8939-B5D402EF9ABB";  // Components - PMS builder right OMC - 4310
        /// <summary>
        /// This is paired with PMSBuilderInComponents above. The builder right for jobs is granted
        /// separately from the one for components.
        /// </summary>
        public const string PMSBuilderInJobs = "7BA82C9C-ED7A-4D27-BA68-B4FFB5186201";
        public const string ImportImsCounterReading = "124276EE-EB60-4C76-A58E-AA8D69323895"; // Import IMS counter Readings right in Counter Update Ribbon option
        public const string AddAttachmentInWorkOrderHistory = "F93EA5DA-F878-468D-B722-1BFE426DE7F5"; //Added a new right for adding attachments in work order History //OMC-4787-Add attachment for FM
        public const string MergePurchaseBasketPotentialMatch = "FB37CAC8-C9D0-4DB4-969C-7DF35F1AE42D"; // OMC-4783-Add a role in PMS > Purchase Basket merge function for section users with accountant right
        public const string DeleteSpareSerialNumber = "EE4319DF-8599-4216-86D6-7111B1075D56"; //OMC-4863-[Asia] Add a new right for delete spare serial number
        public const string AddEditEquipmentCategory = "BA881BCE-342F-4190-85C2-A473F06FC38C";
        /// <summary>
        /// The create, edit, status update and copy rights for ad hoc jobs are four identifiers. A
        /// role can create ad hoc jobs without being able to copy them, for example.
        /// </summary>
        public const string CreateAdhocJob = "2B5CD98A-07E8-4039-A16C-C6815AEFA70A"; //OMC-4730-Add Security Rights: Option to Create, Edit AdHoc Jobs
        public const string EditAdhocJob = "308DF7F5-CCA1-4B6B-96E9-FF63DA693DFC"; //OMC-4730-Add Security Rights: Option to Create, Edit AdHoc Jobs
        public const string UpdateAdhocJobStatus = "ECE8BBE3-8E50-4E64-9FEB-4F5AB10F63EC"; //OMC-4730-Add Security Rights: Option to Create, Edit AdHoc Jobs
        public const string WorkPlanningMapAuthority = "380A3369-3E52-4A27-BCCA-68437E62FC9D";
        public const string WorkPlanningCrewAuthority = "70E98421-791B-4EB9-981E-A1EAE2CF9C38";
        /// <summary>
        /// There is one identifier for each e-permit action: add, edit, delete, view, complete,
        /// reject, reopen, submit to master, submit to office and approve. Each step is therefore
        /// granted on its own, and holding an approve right does not give view.
        /// </summary>
        public const string AddVesselEpermit = "CB20F4AA-7495-486F-8560-64E5292D5C02";//OMC-4824-Add tab E-permit in "Work Order Plan" to create, amend, delete epermits
        public const string EditVesselEpermit = "34C93573-FBDA-4970-BC47-3BF7FCE6B793";//OMC-4824-Add tab E-permit in "Work Order Plan" to create, amend, delete epermits
        public const string DeleteVesselEpermit = "CBB8CBC5-A240-48EA-B2D5-7DD397272DDC";//OMC-4824-Add tab E-permit in "Work Order Plan" to create, amend, delete epermits
        public const string ViewVesselEpermit = "A02FF884-7F48-47DF-AEE7-4F06C7F85CA1";//OMC-4824-Add tab E-permit in "Work Order Plan" to create, amend, delete epermits
        public const string CompleteVesselEpermit = "ABF5BC68-81E2-4639-9EC2-C9E9435BBBE7";//OMC-4824-Add tab E-permit in "Work Order Plan" to create, amend, delete epermits
        public const string RejectVesselEpermit = "D88C46C7-7CE3-4680-9410-308164ACC7EF";//OMC-4824-Add tab E-permit in "Work Order Plan" to create, amend, delete epermits
        public const string ReOpenVesselEpermit = "5C83576A-7967-4BC1-9F97-7E17DC219296";//OMC-4824-Add tab E-permit in "Work Order Plan" to create, amend, delete epermits
        public const string SubmitToMasterVesselEpermit = "403AD48D-8049-47BA-8A53-4567A13D3A19";//OMC-4824-Add tab E-permit in "Work Order Plan" to create, amend, delete epermits
        public const string SubmitToOfficeVesselEpermit = "8A800F57-E488-4EEA-BAE3-8064A0DF3B31";//OMC-4824-Add tab E-permit in "Work Order Plan" to create, amend, delete epermits
        public const string ApproveVesselEpermit = "4192C6FA-19CD-4F1F-9F38-6018EAF97533";//OMC-4824-Add tab E-permit in "Work Order Plan" to create, amend, delete epermits
        public const string ViewInactiveComponentWorkOrders = "723B9696-9F93-4E45-80AB-363258221121"; //OMC-4778-Add a security right to view inactive component work orders
        /// <summary>
        /// These three rights cover the lube oil job consumption setup: mapping components, mapping
        /// grades and removing components. They are distinct from the LO consumption rights at the
        /// end of this class.
        /// </summary>
        public const string MapComponentLOSetup = "DBC5660E-1579-43C2-8870-BEBF7A7ECE0C"; //OMC-4909-Add a new right to save and update mapped component under job consumption LO setup
        public const string MapGradesLOSetup = "652253D6-660D-4A09-A316-20F44ACC07D2"; //OMC-4909-Add a new right to save and update mapped component under job consumption LO setup
        public const string RemoveComponentsLOSetup = "028E1384-8D7B-4B0F-9EFC-ECF702874B2B"; //OMC-4909-Add a new right to save and update mapped component under job consumption LO setup
        public const string CreatePortCallLocation = "291DB740-21C8-46A7-8F1C-309157F7A2EB"; //OMC-5046-A new option to create port call event as location
        public const string EditWorkOrderUpdateInterval = "5D7D13C3-3A0D-46BD-B8A5-104018951703"; //OMC-4852-Add a new rights to edit a work order update with contract interval
        public const string GlobalPartSearch = "7C7BFFCD-781B-445F-A210-6E9F0A60454A"; //OMC-4947-Incorporate "Global" part search across inventory
        public const string CopyAdhocJob = "C96C4BAD-974D-4428-AFB3-0B63BCE79285"; //OMC-5096-Add right to copy adhoc
        public const string ChangePerformingAuthority = "0828F018-F34A-4ADD-976C-05A11245F36F"; //OMC-5048-Change Work Order Performing Authority
        public const string PartsAddSpare = "FDF45A03-CE48-434F-8642-060F4A87C871"; //OMC-5076-Add New Right for Parts Add Spare Button
        public const string ReviewWorkOrder = "45AD3E17-F07B-4DB6-804B-BCC7A6D28691"; //OMC-4931-Ship Type Work Order Grid - Additional fields
        /// <summary>
        /// These are the control of work rights: plan, print daily report, approve, stop, cancel,
        /// start, office approval and close. Each is a separate identifier, so the stages of a
        /// control of work can be split across roles.
        /// </summary>
        public const string PlanControlOfWork = "86484ECE-9DB0-4208-8D52-2992EF463B4F"; //OMC-2607-COW
        public const string PrintCOWDailyPlanningReport = "B522168D-67E4-4D6B-BFB3-CD8BE9BAA493";
        public const string ApproveControlOfWork = "D1D973DF-1087-4FD0-AB75-AC170B05C852";
        public const string StopControlOfWork = "47DFAC74-BFCB-4515-9916-AAE9015E116E";
        public const string CancelCOW = "FE4A957E-C2BA-4E9A-BE1E-A641B81E30F6";
        public const string StartControlOfWork = "6AE1F842-85AD-461C-BF8A-45D46ABF76B8";
        public const string COWOfficeApproval = "69A733DF-968B-47EB-8157-FE8EB8B63CAC";
        public const string CloseCOW = "17ADF8A0-4622-483C-97D2-AC9C917AB75A";
        public const string PosptponeBulkWorkOrder = "6EF2E25F-ED8F-4A39-A865-42978E0E910F";
        public const string SubmitWorkCheck = "15D29BDF-759C-4663-A93E-C0CF1E066546"; //OMC-1816
        public const string SubmitAcceptance = "283C17C2-AF11-4A57-9569-602F41B51A3C";
        public const string EditComponentRequest = "46634768-EA1B-4670-8B6F-1DB81F8FBC8C";
        public const string WorkBasketRescheduleRequestReport = "1A5C1BA2-35AF-4733-8ABB-C50966BD69ED";
        /// <summary>
        /// The edit, delete and inventory update rights for parts are separate from PartsAddSpare.
        /// A role may be able to add spares without being able to change or remove them.
        /// </summary>
        public const string PartsEditSpare = "A66AE81D-EEDD-4372-BB77-E5BA08C2254A"; //Added as part of OMC-5102
        public const string PartsDeleteSpare = "6397FB86-4FAB-40B7-8548-06DC806FCEFC"; //Added as part of OMC-5102
        public const string PartsInventoryUpdate = "D702D4F7-1B51-4C17-A498-FAD636C43971"; //Added as part of OMC-5102
        public const string EditReportEform = "752AFFEB-3F0A-46FD-B6FE-5B3F52EC913E";     //OMC-5114: Add new right to control Update and Retrieve option for report eform

        /// <summary>
        /// The operational detail and the reorder level of spares are updated under different
        /// rights.
        /// </summary>
        public const string UpdateSparesOperationalDetail = "36B6E069-AD15-495D-A8C2-6BB6780594CA";
        public const string UpdateSparesReorderlevel = "3109C0D5-89CD-493D-AB1A-466D5ED957E3";
        public const string UpdateWorkOrderCriticality = "15898BDF-FDA7-4FA6-9D4D-A53779489F77";
        /// <summary>
        /// These identifiers control access to individual tabs and to the generic job maintainer
        /// role. They are checked one at a time, like the others.
        /// </summary>
        public const string AwaitingGroupTechnicalApproveTab = "2AEC2B02-4C4E-4C26-9FE1-9E19E9734458"; //OMC-1742-EU rights
        public const string ShorlistForLibraryUpdateTab = "7014046F-63B2-41D8-97B2-C404BB765B8D"; //OMC-1742-EU rights
        public const string PendingLibraryUpdatesTab = "FDAFF8BF-CFA1-4E2D-931D-6EDDCCD89B9A"; //OMC-1742-EU rights
        public const string GenericJobMaintainer = "E926EDFA-A12D-474F-A487-A2F758329CB8"; //OMC-1742-EU rights
        public const string EditComponentCode = "C6F04B39-174B-4024-A852-FD0187B500C8"; //OMC-5269 - unlock edit component button

        //AN-12-Chat with the ship
        public const string OrdersVChat = "F8F0E038-3AD6-4C10-8FF6-4159DCB1C460";

        //Annexure-1 - Lube Oil     
        public const string LOConsumptionAddOpeningStock = "2CC97FE7-1BC9-4E40-B039-1F21E8A6E5B1";
        /// <summary>
        /// The lube oil consumption rights cover opening stock, consumption and supply, adjustment,
        /// submission and approval. Submitting for approval and approving are different
        /// identifiers, so one role can be given either one without the other.
        /// </summary>
        public const string LOConsumptionUpdatedConsumptionAndSupply = "C1D9F48D-747A-4913-BE8D-466C22B5CEE6";
        public const string LOConsumptionUpdatedAdjustment = "53D31A6A-65DD-429D-A0D6-FA70B09DFF41";
        public const string LOConsumptionSubmitForApproval = "29AC136A-DEEA-4C5B-89E3-CE8E0D5F9255";
        public const string LOConsumptionApprove = "FDDD2452-BDFD-4364-89B4-6CD00D9FC945";
    }
}

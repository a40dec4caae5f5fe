/*
 * Defines enumerations inside the partial Enumerations class. Most members carry an EnumValueData
 * attribute that pairs a display Name with a KeyValue, and code elsewhere can read either one by
 * reflection. The summary status enum also carries TorvalixJobStatusAttribute, which links each
 * summary member to one or more crew job statuses from the shared enumeration brought in by the
 * aliases. The file has no methods or shared state, so members matter only through their
 * underlying integers, their names and their attributes.
 */
using EvraTo.DataServices.Shared.DataAttributes;
using TorvalixJobStatus = EvraTo.DataServices.Shared.Enumerations.Crew.TorvalixJobStatus;
using TorvalixJobStatusAttribute = EvraTo.Framework.Common.Module.ViewModel.CrewRiskAssessment.Attributes.TorvalixJobStatusAttribute;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Class to store relevant enumerations
    /// </summary>
    public static partial class Enumerations
    {
        /// <summary>
        /// Enumerator to store the different master and associations tables in ShipManager
        /// </summary>
        public enum VesselModuleAssociationTable
        {
            /// <summary>
            /// In this block, where a member has EnumValueData, Name and KeyValue both repeat the
            /// member identifier exactly, so matching on either one gives the same member.
            /// </summary>
            [EnumValueData(Name = "VESCERTIFICATE", KeyValue = "VESCERTIFICATE")]
            VESCERTIFICATE = 0,
            [EnumValueData(Name = "PURCHORDER", KeyValue = "PURCHORDER")]
            PURCHORDER = 1,
            [EnumValueData(Name = "DefectWorkOrder", KeyValue = "DefectWorkOrder")]
            DefectWorkOrder = 2,
            [EnumValueData(Name = "IncMan_Reports", KeyValue = "IncMan_Reports")]
            IncMan_Reports = 3,
            [EnumValueData(Name = "RISKMANDEFIC", KeyValue = "RISKMANDEFIC")]
            RISKMANDEFIC = 4,
            [EnumValueData(Name = "VESCERTIFICATELOG", KeyValue = "VESCERTIFICATELOG")]
            VESCERTIFICATELOG = 5,
            [EnumValueData(Name = "VL_InsuranceClaims", KeyValue = "VL_InsuranceClaims")]
            VL_InsuranceClaims = 6,
            [EnumValueData(Name = "PPMWorkOrder", KeyValue = "PPMWorkOrder")]
            PPMWorkOrder = 7,
            [EnumValueData(Name = "JSA_JobDetail", KeyValue = "JSA_JobDetail")]
            JSA_JobDetail = 8,
            [EnumValueData(Name = "VESMOC_TaskBreakDown", KeyValue = "VESMOC_TaskBreakDown")]
            VESMOC_TaskBreakDown = 9,
            [EnumValueData(Name = "VESMOC_EscalateDetail", KeyValue = "VESMOC_EscalateDetail")]
            VESMOC_EscalateDetail = 10,
            [EnumValueData(Name = "ENVMAN_OILHEADER", KeyValue = "ENVMAN_OILHEADER")]
            ENVMAN_OILHEADER = 11,
            [EnumValueData(Name = "POSPortPlanningActivity", KeyValue = "POSPortPlanningActivity")]
            POSPortPlanningActivity = 12,
            [EnumValueData(Name = "VESVISIT", KeyValue = "VESVISIT")]
            VESVISIT = 13,
            [EnumValueData(Name = "VESVISITTYPE", KeyValue = "VESVISITTYPE")]
            VESVISITTYPE = 14,
            [EnumValueData(Name = "ENVMAN_OZONRECORDS", KeyValue = "ENVMAN_OZONRECORDS")]
            ENVMAN_OZONRECORDS = 15,
            [EnumValueData(Name = "PPMLandingFormItem", KeyValue = "PPMLandingFormItem")]
            PPMLandingFormItem = 16,
            [EnumValueData(Name = "ELBLogBook", KeyValue = "ELBLogBook")]
            ELBLogBook = 17,
            [EnumValueData(Name = "VESDrillCampaignHistory", KeyValue = "VESDrillCampaignHistory")]
            VESDrillCampaignHistory = 18,
            [EnumValueData(Name = "HotelDefectWorkOrder", KeyValue = "HotelDefectWorkOrder")]
            HotelDefectWorkOrder = 19,
            [EnumValueData(Name = "PPMWorkPlanningHeader", KeyValue = "PPMWorkPlanningHeader")]
            PPMWorkPlanningHeader = 20,
            [EnumValueData(Name = "VESMOC_Detail", KeyValue = "VESMOC_Detail")]
            VESMOC_Detail = 21,
            [EnumValueData(Name = "VESEPermitDetails", KeyValue = "VESEPermitDetails")]
            VESEPermitDetails = 22,
            [EnumValueData(Name = "VESDrillCampaignDetail", KeyValue = "VESDrillCampaignDetail")]
            VESDrillCampaignDetail = 23,
            [EnumValueData(Name = "InspectionFindings", KeyValue = "InspectionFindings")]
            InspectionFindings = 24,
            [EnumValueData(Name = "PMS_FUEL_OIL_GRADES", KeyValue = "PMS_FUEL_OIL_GRADES")]
            PMS_FUEL_OIL_GRADES = 25,
            [EnumValueData(Name = "PMS_UPN_UOM_UNITS", KeyValue = "PMS_UPN_UOM_UNITS")]
            PMS_UPN_UOM_UNITS = 26,
            [EnumValueData(Name = "PMSOrders", KeyValue = "PMSOrders")]
            PMSOrders = 27,
            [EnumValueData(Name = "PNDORDERS", KeyValue = "PNDORDERS")]
            PNDORDERS = 28,
            [EnumValueData(Name = "VoyageBreakIn", KeyValue = "VoyageBreakIn")]
            VoyageBreakIn = 29,
            [EnumValueData(Name = "VST_VSS_ID", KeyValue = "VST_VSS_ID")]
            VST_VSS_ID = 30,
            [EnumValueData(Name = "CPR_VCR_ID", KeyValue = "CPR_VCR_ID")]
            CPR_VCR_ID = 31,
            [EnumValueData(Name = "VSQ_VQT_ID", KeyValue = "VSQ_VQT_ID")]
            VSQ_VQT_ID = 32,
            /// <summary>
            /// These three members restart the explicit numbering at 27, so they share underlying
            /// values with PMSOrders (27), PNDORDERS (28) and VoyageBreakIn (29). Casting 27 back
            /// to this enum cannot tell the two members apart, so code that needs one of them must
            /// go by name or attribute key, not by integer.
            /// </summary>
            [EnumValueData(Name = "IPR_VESSEL_INSPECTION", KeyValue = "IPR_VESSEL_INSPECTION")]
            IPR_VESSEL_INSPECTION = 27,
            [EnumValueData(Name = "IPR_VESSEL_INSPECTION_TYPE", KeyValue = "IPR_VESSEL_INSPECTION_TYPE")]
            IPR_VESSEL_INSPECTION_TYPE = 28,
            [EnumValueData(Name = "IPR_PC_PORT_SERVICE_SCHEDULE", KeyValue = "IPR_PC_PORT_SERVICE_SCHEDULE")]
            IPR_PC_PORT_SERVICE_SCHEDULE = 29,
            /// <summary>
            /// These members have no EnumValueData, so they have no Name or KeyValue. Their values
            /// 33 and 34 are also used by HAZARDOUSOCCURRENCE and SEAPASSAGEBREAK just below.
            /// </summary>
            DefectManager = 33,
            EFormHistory = 34,
            [EnumValueData(Name = "HAZARDOUSOCCURRENCE", KeyValue = "HAZARDOUSOCCURRENCE")]
            HAZARDOUSOCCURRENCE = 33,
            [EnumValueData(Name = "SEAPASSAGEBREAK", KeyValue = "SEAPASSAGEBREAK")]
            SEAPASSAGEBREAK = 34,
            /// <summary>
            /// Defects also takes 34, making three members with that value. The explicit values
            /// then skip 38, 39 and 42: BreakInPassage is 37, Job is 40, MocElectronicPermits is 41
            /// and VesselHazardousOccurrenceReport is 43.
            /// </summary>
            Defects = 34,
            Findings = 35,
            Requisition = 36,
            BreakInPassage = 37,
            Job = 40,
            MocElectronicPermits = 41,
            VesselHazardousOccurrenceReport = 43,
            VesselMocTaskDetails = 44,
            /// <summary>
            /// Members without an explicit value take the previous value plus one, so Jsa is 45 and
            /// the list counts up from there, with DrillsAndCampaigns at 51. Inserting or
            /// reordering a line here shifts every later value.
            /// </summary>
            Jsa,
            Ves,
            DrillAndCampaign,
            BreakPassage,
            DocumentManagerFile,
            SeaPassage,
            DrillsAndCampaigns,

            /// <summary>
            /// The blank line does not affect numbering, so WorkPlanning is 52 and ePermitLink is
            /// 53. Neither has EnumValueData.
            /// </summary>
            WorkPlanning,
            ePermitLink
        }


        /// <summary>
        /// Enumerator to stored the various performance trial type
        /// </summary>
        public enum VesselPerformanceTrialType
        {
            /// <summary>
            /// Declaration order differs from value order: SeaTrial is 1 and ShopTrial is 0, so
            /// default(VesselPerformanceTrialType) is ShopTrial. KeyValue holds a code distinct
            /// from the display Name.
            /// </summary>
            [EnumValueData(Name = "Sea Trial", KeyValue = "GLAS00000013")]
            SeaTrial = 1,
            [EnumValueData(Name = "Shop Trial", KeyValue = "GLAS00000014")]
            ShopTrial = 0,
        }

        /// <summary>
        /// Enumerator to store the Vessel Man Off types
        /// </summary>
        public enum VesselManOffType
        {
            /// <summary>
            /// Only the first two members have EnumValueData. The values are implicit from 0, so
            /// CrewVessel is 0, TechVessel is 1, and the untagged members run from Crew at 2 to
            /// VesselManagement at 9.
            /// </summary>
            [EnumValueData(Name = "Crew Vessel", KeyValue = "CrewVessel")]
            CrewVessel,
            [EnumValueData(Name = "Tech Vessel", KeyValue = "TechVessel")]
            TechVessel,
            Crew,
            CrewManagement,
            Management,
            ManagementOffice,
            Manager,
            ManagingOwner,
            OfficeManagement,
            VesselManagement
        }

        /// <summary>
        /// Four summary states with explicit values 0 to 3, so
        /// default(VesselTorvalixSummaryStatusType) is InProgress.
        /// </summary>
        public enum VesselTorvalixSummaryStatusType
        {
            /// <summary>
            /// Each summary status groups one or more TorvalixJobStatus values, and each job status
            /// appears in only one group here. The display Name lists the grouped statuses, while
            /// KeyValue holds a separate summary key, so the two differ.
            /// </summary>
            [TorvalixJobStatusAttribute(new TorvalixJobStatus[] { TorvalixJobStatus.In_Progress, TorvalixJobStatus.Re_Opened })]
            [EnumValueData(Name = "Planned, Re-opened", KeyValue = "In Progress")]
            InProgress = 0,
            /// <summary>
            /// The display Name uses different wording from the grouped statuses, listing
            /// "Submitted For Approval" for Sent_for_Approval. Code that matches on Name therefore
            /// has to use this text, not the job status member names.
            /// </summary>
            [TorvalixJobStatusAttribute(new TorvalixJobStatus[] { TorvalixJobStatus.Sent_for_Approval, TorvalixJobStatus.Partial_Approved })]
            [EnumValueData(Name = "Submitted For Approval, Partial Approved", KeyValue = "Awaiting Approval")]
            AwaitingApproval = 1,
            /// <summary>
            /// Approved and Rejected each group a single job status, so here Name, KeyValue and the
            /// grouped status all carry the same word.
            /// </summary>
            [TorvalixJobStatusAttribute(new TorvalixJobStatus[] { TorvalixJobStatus.Approved })]
            [EnumValueData(Name = "Approved", KeyValue = "Approved")]
            Approved = 2,
            [TorvalixJobStatusAttribute(new TorvalixJobStatus[] { TorvalixJobStatus.Rejected })]
            [EnumValueData(Name = "Rejected", KeyValue = "Rejected")]
            Rejected = 3,
        }

        /// <summary>
        /// Enumeartor to store the Vessel Profile type
        /// </summary>
        public enum VesselProfileType
        {
            /// <summary>
            /// Name holds an identifier ending in ProfileGeometry, and KeyValue holds a two-letter
            /// code, TN for Tanker. Values are implicit from 0, and Tonnage, at 5, has no
            /// EnumValueData.
            /// </summary>
            [EnumValueData(Name = "TankerProfileGeometry", KeyValue = "TN")]
            Tanker,
            [EnumValueData(Name = "ROROCarrierProfileGeometry", KeyValue = "RO")]
            ROROCarrier,
            [EnumValueData(Name = "ContainerProfileGeometry", KeyValue = "CO")]
            Container,
            [EnumValueData(Name = "BargeTankerProfileGeometry", KeyValue = "BT")]
            BargeTanker,
            [EnumValueData(Name = "PassengerShipProfileGeometry", KeyValue = "PS")]
            PassengerShip,
            Tonnage
        }
    }
}

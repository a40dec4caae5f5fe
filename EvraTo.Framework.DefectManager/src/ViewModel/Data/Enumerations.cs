/*
 * Defines the nested enums the defect manager view models draw on for header statistics, extra
 * grid columns, audit event types, site types, priorities and reschedule states, plus several
 * navigation, messaging and table keys. Most members carry an EnumValueData attribute that pairs a
 * display Name with a KeyValue string, so one member supplies both the label shown and the code it
 * is matched by. Members without explicit numbers are numbered from zero in declaration order, so
 * reordering or inserting members changes their integer values. The enums hold no state and need
 * no order of calls.
 */
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    /// <summary>
    /// Static and without members of its own, so it only groups the enums; callers reach them as
    /// Enumerations.DefectPriority and the like.
    /// </summary>
    public static class Enumerations
    {
        /// <summary>
        /// Every KeyValue here is the member name itself, while the Name is a short label that can
        /// differ widely from the member, as OpenTechnicalDefectsCount shows "External Contractor";
        /// renaming a member without its KeyValue makes the two diverge.
        /// </summary>
        public enum DefectOverviewHeaderStatistics
        {
            [EnumValueData(Name = "Total", KeyValue = "OpenDefectsTotalCount")]
            OpenDefectsTotalCount,

            /// <summary>
            /// "Critical" is also the Name of TotalDaughterCriticalCount, so labels are not unique
            /// in this enum and only the KeyValue tells the two apart.
            /// </summary>
            [EnumValueData(Name = "Critical", KeyValue = "OpenCriticalCount")]
            OpenCriticalCount,

            [EnumValueData(Name = "External Contractor", KeyValue = "OpenTechnicalDefectsCount")]
            OpenTechnicalDefectsCount,

            [EnumValueData(Name = "< 4 VOI", KeyValue = "OpenVOIRatingCount")]
            OpenVOIRatingCount,

            [EnumValueData(Name = "Awaiting Closure", KeyValue = "AwaitingClosureCount")]
            AwaitingClosureCount,

            [EnumValueData(Name = "Reopened", KeyValue = "ReopenedDefectsCount")]
            ReopenedDefectsCount,

            [EnumValueData(Name = "Pending Reschedule", KeyValue = "PendingRescheduleCount")]
            PendingRescheduleCount,

            [EnumValueData(Name = "Drydock", KeyValue = "PlannedForDrydockCount")]
            PlannedForDrydockCount,

            [EnumValueData(Name = "Layover", KeyValue = "PlannedForLayoverCount")]
            PlannedForLayoverCount,

            [EnumValueData(Name = "At Sea", KeyValue = "PlannedAtSeaCount")]
            PlannedAtSeaCount,

            [EnumValueData(Name = "At Port", KeyValue = "PlannedAtPortCount")]
            PlannedAtPortCount,

            [EnumValueData(Name = "Awt. COC", KeyValue = "OpenAwaitingCocCount")]
            OpenAwaitingCocCount,

            [EnumValueData(Name = "Awt. Flag Dispensation", KeyValue = "OpenAwaitingFlagCount")]
            OpenAwaitingFlagCount,

            [EnumValueData(Name = "COC Issued", KeyValue = "OpenApprovedCocCount")]
            OpenApprovedCocCount,

            [EnumValueData(Name = "Flag Issued", KeyValue = "OpenApprovedFlagCount")]
            OpenApprovedFlagCount,

            /// <summary>
            /// Counting from OpenDefectsTotalCount at 0, VOI1 to VOI5 are numbered 15 to 19, and
            /// Action follows at 20; inserting a member above them shifts all of these.
            /// </summary>
            [EnumValueData(Name = "VOI 1", KeyValue = "VOI1")]
            VOI1,

            [EnumValueData(Name = "VOI 2", KeyValue = "VOI2")]
            VOI2,

            [EnumValueData(Name = "VOI 3", KeyValue = "VOI3")]
            VOI3,

            [EnumValueData(Name = "VOI 4", KeyValue = "VOI4")]
            VOI4,

            [EnumValueData(Name = "VOI 5", KeyValue = "VOI5")]
            VOI5,

            [EnumValueData(Name = "Action", KeyValue = "Action")]
            Action,

            [EnumValueData(Name = "Open", KeyValue = "TotalDaughterOpenCount")]
            TotalDaughterOpenCount,

            [EnumValueData(Name = "Overdue", KeyValue = "TotalDaughterOverdueCount")]
            TotalDaughterOverdueCount,

            [EnumValueData(Name = "Due in 30 Days", KeyValue = "TotalDaughterDueIn30DaysCount")]
            TotalDaughterDueIn30DaysCount,

            [EnumValueData(Name = "Critical", KeyValue = "TotalDaughterCriticalCount")]
            TotalDaughterCriticalCount,
        }

        /// <summary>
        /// Unlike the other attributed enums, each KeyValue here is the spaced text of its Name
        /// rather than the member name, for example "Created Date" for CreatedDate.
        /// </summary>
        public enum DefectManagerAdditionalColumns
        {
            [EnumValueData(Name = "Created Date", KeyValue = "Created Date")]
            CreatedDate,

            [EnumValueData(Name = "Technical Office", KeyValue = "Technical Office")]
            TechnicalOffice
        }

        /// <summary>
        /// For the first 21 members the key's number is the ordinal plus one (DefectCreated 0 has
        /// GLAS00000001), but FlagRequested at ordinal 21 has GLAS00000025, so deriving a key from
        /// the integer value goes wrong from there on.
        /// </summary>
        public enum DefectAuditEventType
        {
            [EnumValueData(Name = "Defect Created", KeyValue = "GLAS00000001")]
            DefectCreated,

            [EnumValueData(Name = "Defect Updated", KeyValue = "GLAS00000002")]
            DefectUpdated,

            [EnumValueData(Name = "Guarantee Claim Created", KeyValue = "GLAS00000003")]
            GuaranteeClaimCreated,

            [EnumValueData(Name = "Guarantee Claim Updated", KeyValue = "GLAS00000004")]
            GuaranteeClaimUpdated,

            [EnumValueData(Name = "Defect Completed", KeyValue = "GLAS00000005")]
            DefectCompleted,

            [EnumValueData(Name = "Defect Closed", KeyValue = "GLAS00000006")]
            DefectClosed,

            [EnumValueData(Name = "Defect Reschedule Requested", KeyValue = "GLAS00000007")]
            DefectRescheduleRequested,

            [EnumValueData(Name = "Defect Reschedule Approved", KeyValue = "GLAS00000008")]
            DefectRescheduleApproved,

            [EnumValueData(Name = "Defect Reschedule Rejected", KeyValue = "GLAS00000009")]
            DefectRescheduleRejected,

            [EnumValueData(Name = "Guarantee Claim Accepted", KeyValue = "GLAS00000010")]
            GuaranteeClaimAccepted,

            [EnumValueData(Name = "Guarantee Claim Rejected", KeyValue = "GLAS00000011")]
            GuaranteeClaimRejected,

            [EnumValueData(Name = "Guarantee Claim Closed", KeyValue = "GLAS00000012")]
            GuaranteeClaimClosed,

            [EnumValueData(Name = "Due Date Changed", KeyValue = "GLAS00000013")]
            DueDateChanged,

            [EnumValueData(Name = "Defect Rejected", KeyValue = "GLAS00000014")]
            DefectRejected,

            [EnumValueData(Name = "Linked Defects", KeyValue = "GLAS00000015")]
            LinkedDefects,

            [EnumValueData(Name = "Unlinked Defects", KeyValue = "GLAS00000016")]
            UnlinkedDefects,

            [EnumValueData(Name = "Coc Requested", KeyValue = "GLAS00000017")]
            CocRequested,

            [EnumValueData(Name = "Update COC", KeyValue = "GLAS00000018")]
            UpdateCOC,

            [EnumValueData(Name = "Linked Insurance Claim", KeyValue = "GLAS00000019")]
            LinkedInsuranceClaim,

            [EnumValueData(Name = "Unlinked Insurance Claim", KeyValue = "GLAS00000020")]
            UnlinkedInsuranceClaim,

            [EnumValueData(Name = "COC Not Required", KeyValue = "GLAS00000021")]
            COCNotRequired,

            [EnumValueData(Name = "Flag Requested", KeyValue = "GLAS00000025")]
            FlagRequested,

            [EnumValueData(Name = "Update Flag", KeyValue = "GLAS00000026")]
            UpdateFlag,

            [EnumValueData(Name = "Flag Not Required", KeyValue = "GLAS00000027")]
            FlagNotRequired,

            [EnumValueData(Name = "Flag Due Date Changed", KeyValue = "GLAS00000028")]
            FlagDueDateChanged,

            [EnumValueData(Name = "COC Due Date Changed", KeyValue = "GLAS00000029")]
            CocDueDateChanged,
        }

        public enum DefectSiteType
        {
            /// <summary>
            /// GLAS00000009 and GLAS00000010 here are the same text as the keys of
            /// DefectRescheduleRejected and GuaranteeClaimAccepted in DefectAuditEventType, so a
            /// key only identifies a member together with its enum type.
            /// </summary>
            [EnumValueData(Name = "Layover", KeyValue = "GLAS00000009")]
            Layover,

            [EnumValueData(Name = "Drydock", KeyValue = "GLAS00000010")]
            Drydock,

            [EnumValueData(Name = "At Port", KeyValue = "GLAS00000036")]
            AtPort,

            [EnumValueData(Name = "At Sea", KeyValue = "GLAS00000037")]
            AtSea,
            /// <summary>
            /// Owner and OffHire carry no EnumValueData, so unlike the four site types above they
            /// have no Name or KeyValue from that attribute.
            /// </summary>
            Owner,
            OffHire,
        }

        public enum DefectPriority
        {
            /// <summary>
            /// Uses two-letter keys rather than GLAS codes; by declaration order MustBeDone is 0,
            /// RecommendDone 1 and NotEssential 2.
            /// </summary>
            [EnumValueData(Name = "Must Be Done", KeyValue = "MD")]
            MustBeDone,

            [EnumValueData(Name = "Recommend Done", KeyValue = "RD")]
            RecommendDone,

            [EnumValueData(Name = "Not Essential", KeyValue = "NE")]
            NotEssential,
        }

        public enum RescheduleDefectStatus
        {
            /// <summary>
            /// These keys are not the same text as the audit event keys for reschedule requested,
            /// approved and rejected (GLAS00000007 to GLAS00000009), so a status key cannot be
            /// reused as an event key.
            /// </summary>
            [EnumValueData(Name = "Pending", KeyValue = "GLAS00000042")]
            Pending,

            [EnumValueData(Name = "Approved", KeyValue = "GLAS00000043")]
            Approved,

            [EnumValueData(Name = "Rejected", KeyValue = "GLAS00000044")]
            Rejected
        }
        /// <summary>
        /// The keys of the navigation parameters the repair job views pass on.
        /// </summary>
        public enum NavigateParameters
        {
            /// <summary>
            /// Neither these members nor those of the enums below carry EnumValueData, so the
            /// member itself is the only key they provide.
            /// </summary>
            VesselId,
            VesselName,
            ChangeSystemArea,
            ComponentSelectionMandatory,
        }

        /// <summary>
        /// The further keys of the parameters the component tree is opened with.
        /// </summary>
        public enum ComponentTreeViewAdditionalParameters
        {
            SystemAreaOriginModule,
        }
        /// <summary>
        /// The messenger tokens the repair job views register under.
        /// </summary>
        public enum MessageTokens
        {
            ChangedSystemArea,
            ActionAddEditToken,
        }
        /// <summary>
        /// The vessel tables a defect's linked records belong to.
        /// </summary>
        public enum VesselTable
        {
            IncidentsManager,
            DefectWorkOrders,
        }
        /// <summary>
        /// The kinds of HSE assessment entries.
        /// </summary>
        public enum HSETypeEnum
        {
            /// <summary>
            /// Set explicitly to 1, so default(HSETypeEnum), which is 0, matches no named member;
            /// further members added without values would be numbered 2, 3 and so on.
            /// </summary>
            Impact = 1,
        }
    }
}

/*
 * Declares lookup enumerations for countries, projects, purchase orders, checklists, fuel
 * remaining on board, ranks and recruitment. They are nested in the static partial class
 * Enumerations, so other declarations of that class can add more enums under the same name. Most
 * members carry an EnumValueData attribute that pairs the member with a display Name and a
 * KeyValue string. Attributes are metadata only and take effect only where other code reads them
 * through reflection. Unless a member is assigned a value, its integer comes from declaration
 * order, so adding or moving a member changes the integer of every member after it while its Name
 * and KeyValue stay the same.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public static partial class Enumerations
    {
        /// <summary>
        /// KeyValue holds the three-letter ISO 3166-1 alpha-3 code and Name the English country
        /// name, so Latvia has integer 2, Name Latvia and key LVA.
        /// </summary>
        public enum PreferredCountries
        {
            [EnumValueData(Name = "Philippines", KeyValue = "PHL")]
            Philippines,
            [EnumValueData(Name = "India", KeyValue = "IND")]
            India,
            [EnumValueData(Name = "Latvia", KeyValue = "LVA")]
            Latvia,
            [EnumValueData(Name = "Russia", KeyValue = "RUS")]
            Russia,
            [EnumValueData(Name = "Ukraine", KeyValue = "UKR")]
            Ukraine,
            [EnumValueData(Name = "Poland", KeyValue = "POL")]
            Poland
        }

        /// <summary>
        /// Name is the label and KeyValue a separate system identifier, so changing the label
        /// leaves the key untouched.
        /// </summary>
        public enum ProjectCategory
        {
            [EnumValueData(Name = "Dry Dock", KeyValue = "SYST00000430")]
            DryDock,
            [EnumValueData(Name = "Repairs", KeyValue = "SYST00000431")]
            Repairs,
            [EnumValueData(Name = "Others", KeyValue = "SYST00000432")]
            Others,
        }

        /// <summary>
        /// Name and KeyValue repeat the member name text exactly, so Reported maps to the key
        /// string Reported.
        /// </summary>
        public enum ProjectLinkedDefectOrderStatus
        {
            [EnumValueData(Name = "Open", KeyValue = "Open")]
            Open,
            [EnumValueData(Name = "Reported", KeyValue = "Reported")]
            Reported,
            [EnumValueData(Name = "Closed", KeyValue = "Closed")]
            Closed,
        }

        public enum ProjectLinkedOrderStatus
        {
            [EnumValueData(Name = "InProgress", KeyValue = "InProgress")]
            InProgress,
            [EnumValueData(Name = "Ordered", KeyValue = "Ordered")]
            Ordered,
            [EnumValueData(Name = "DeliveryOnTheWay", KeyValue = "DeliveryOnTheWay")]
            DeliveryOnTheWay,
            /// <summary>
            /// The member, its Name and its KeyValue all use the spelling Recieved, so any text
            /// compared with this key must use that exact spelling.
            /// </summary>
            [EnumValueData(Name = "Recieved", KeyValue = "Recieved")]
            Recieved,
        }

        /// <summary>
        /// The only member, All, has integer 0, which also makes it the default value of this enum
        /// type.
        /// </summary>
        public enum ProjectListLinksCountType
        {
            [EnumValueData(Name = "All", KeyValue = "All")]
            All
        }

        public enum ProjectListLinksType
        {
            [EnumValueData(Name = "Orders", KeyValue = "Orders")]
            Orders,
            [EnumValueData(Name = "Defects", KeyValue = "Defects")]
            Defects,
            [EnumValueData(Name = "Invoices", KeyValue = "Invoices")]
            Invoices,
        }
        
        /// <summary>
        /// Integers run from Global at 0 to Vessel at 3, while each key string is held separately
        /// in the attribute and is not computed from those integers.
        /// </summary>
        public enum ProjectMaintainerType
        {
            [EnumValueData(Name = "Global", KeyValue = "SYST00000286")]
            Global,
            [EnumValueData(Name = "Office", KeyValue = "SYST00000287")]
            Office,
            [EnumValueData(Name = "Fleet", KeyValue = "SYST00000288")]
            Fleet,
            [EnumValueData(Name = "Vessel", KeyValue = "SYST00000289")]
            Vessel,
        }

        public enum ProjectStatus
        {
            [EnumValueData(Name = "Active", KeyValue = "SYST00000427")]
            Active,
            [EnumValueData(Name = "Deactive", KeyValue = "SYST00000428")]
            Deactive,
            [EnumValueData(Name = "Completed", KeyValue = "SYST00000429")]
            Completed,
        }

        public enum PurchaseOrderPriority
        {
            /// <summary>
            /// KeyValue keeps the space in Fast Track, so the key text differs from the member name
            /// FastTrack.
            /// </summary>
            [EnumValueData(Name = "Fast Track", KeyValue = "Fast Track")]
            FastTrack,
            [EnumValueData(Name = "Local", KeyValue = "Local")]
            Local,
            [EnumValueData(Name = "Normal", KeyValue = "Normal")]
            Normal,
            [EnumValueData(Name = "Urgent", KeyValue = "Urgent")]
            Urgent,
        }

        /// <summary>
        /// KeyValue is a short status code of one or two letters, for example O for OrderIssued and
        /// ZZ for OrderCancelled, and Name is the readable status text.
        /// </summary>
        public enum PurchaseOrderStatus
        {
            //DA-Delivery to Agent
            [EnumValueData(Name = "Delivery to Agent", KeyValue = "DA")]
            DeliveryToAgent,

            //DV-Delivery to vessel
            [EnumValueData(Name = "Delivery to Vessel", KeyValue = "DV")]
            DeliveryToVessel,

            //DW-Delivery to warehouse
            [EnumValueData(Name = "Delivery to Warehouse", KeyValue = "DW")]
            DeliveryToWarehouse,

            //EO-Enquiry Outstanding
            [EnumValueData(Name = "Enquiry Outstanding", KeyValue = "EO")]
            EnquiryOutstanding,

            //EP-Enquiry in Progress
            [EnumValueData(Name = "Enquiry in progress", KeyValue = "EP")]
            EnquiryInProgress,

            [EnumValueData(Name = "Freight Order", KeyValue = "FO")]
            FreightOrder,

            [EnumValueData(Name = "Not Received", KeyValue = "NR")]
            NotReceived,

            [EnumValueData(Name = "Order Issued", KeyValue = "O")]
            OrderIssued,

            [EnumValueData(Name = "On Hold", KeyValue = "OH")]
            OnHold,

            //ox-Order Ready Ex-Works
            [EnumValueData(Name = "Order Ready Ex-Works", KeyValue = "OX")]
            OrderReadyEx_Works,

            [EnumValueData(Name = "Part Order Received by Vessel", KeyValue = "PD")]
            PartOrderReceivedByVessel,

            //PF - ProFormaInvoiceReceived 
            [EnumValueData(Name = "Pro-Forma Invoice Received", KeyValue = "PF")]
            ProFormaInvoiceReceived,

            //PL - DraftOfRequisition
            [EnumValueData(Name = "Draft of Requisition", KeyValue = "PL")]
            DraftOfRequisition,

            //RA - Received by Agent 
            [EnumValueData(Name = "Received by Agent", KeyValue = "RA")]
            ReceivedByAgent,

            //RE - Requisition
            [EnumValueData(Name = "Requisition", KeyValue = "RE")]
            Requisition,

            [EnumValueData(Name = "Rejected", KeyValue = "RJ")]
            Rejected,

            //RT - Received in Transit
            [EnumValueData(Name = "Received in Transit", KeyValue = "RT")]
            ReceivedInTransit,

            //RV - Received by Vessel
            [EnumValueData(Name = "Received by Vessel", KeyValue = "RV")]
            ReceivedByVessel,

            //SW - Stored at Warehouse
            [EnumValueData(Name = "Stored at Warehouse", KeyValue = "SW")]
            StoredAtWarehouse,

            //TA-Tender Awaiting Authorisation
            [EnumValueData(Name = "Tender Awaiting Authorisation", KeyValue = "TA")]
            TenderAwaitingAuthorisation,

            //TH-Tender Awaiting Technical Info
            [EnumValueData(Name = "Tender Awaiting Technical Information", KeyValue = "TH")]
            TenderAwaitingTechnicalInformation,

            [EnumValueData(Name = "Tender Issued", KeyValue = "TI")]
            TenderIssued,

            [EnumValueData(Name = "Tender Ready for Order", KeyValue = "TR")]
            TenderReadyForOrder,

            /// <summary>
            /// The member name UnableToQuote differs from its Name, Tender Declined, so code refers
            /// to the member while the attribute supplies the label and the key TX.
            /// </summary>
            [EnumValueData(Name = "Tender Declined", KeyValue = "TX")]
            UnableToQuote,

            [EnumValueData(Name = "Order Cancelled", KeyValue = "ZZ")]
            OrderCancelled,

            //TQ-Tender Awaiting Review
            [EnumValueData(Name = "Tender Awaiting Review", KeyValue = "TQ")]
            TenderAwaitingReview,

            /// <summary>
            /// Default has integer 26, after the 26 members above it, so the zero value
            /// default(PurchaseOrderStatus) is DeliveryToAgent rather than Default. Its Name and
            /// KeyValue are the literal four-letter text NULL, not a null reference.
            /// </summary>
            [EnumValueData(Name = "NULL", KeyValue = "NULL")]
            Default,
        }

        /// <summary>
        /// This is a plain enum despite its name. Each attributed member pairs a permit or
        /// assessment label with its own key.
        /// </summary>
        public enum QuestionChecklistAttribute 
        {
            [EnumValueData(Name = "JSA Required", KeyValue = "GLAS00000272")]
            JSARequired,
            [EnumValueData(Name = "Permit - Enclosed Space Required", KeyValue = "GLAS00000273")]
            PermitEnclosedSpaceRequired,
            [EnumValueData(Name = "Permit - Electrical Work Permit Required", KeyValue = "GLAS00000274")]
            PermitElectricalWorkPermitRequired,
            [EnumValueData(Name = "Permit - Cold Works Required", KeyValue = "GLAS00000275")]
            PermitColdWorksRequired,
            [EnumValueData(Name = "Permit - Hot Work Required", KeyValue = "GLAS00000276")]
            PermitHotWorkRequired,
            [EnumValueData(Name = "Permit - Work on Height Required", KeyValue = "GLAS00000277")]
            PermitWorkOnHeightRequired,
            [EnumValueData(Name = "Permit - Tag In / Out Permit Required", KeyValue = "GLAS00000278")]
            PermiTagInOutRequired,
            [EnumValueData(Name = "HSE Required", KeyValue = "GLAS00000279")]
            HSERequired,
            [EnumValueData(Name = "MOC Required", KeyValue = "GLAS00000280")]
            MOCRequired,

            /// <summary>
            /// From here on, members carry no EnumValueData, so they have no Name or KeyValue.
            /// Their integers continue the sequence, so JSALabel is 9 after MOCRequired at 8 and
            /// LinkedJsas is 14.
            /// </summary>
            JSALabel,
            HSE,
            JobSafetyAnalysisObservation,
            RiskAssessment,
            JobSafetyAssessment,
            LinkedJsas
        }

        /// <summary>
        /// OthersSubstandardAct has integer 0 and OthersSubstandardConditions has 1, and each is
        /// tied to its own key.
        /// </summary>
        public enum QuestionsEnum
        {
            [EnumValueData(Name = "Others Substandard Act", KeyValue = "GLAS00003890")]
            OthersSubstandardAct,
             [EnumValueData(Name = "Others Substandard conditions", KeyValue = "GLAS00003911")]
            OthersSubstandardConditions
        }

        /// <summary>
        /// The keys do not follow declaration order, since FO, GO, DO and LSFO are listed in a
        /// different order from their key strings, so neither the key nor the member integer can be
        /// derived from the other.
        /// </summary>
        public enum ROBFuelType
        {
            [EnumValueData(Name = "FO", KeyValue = "GLAS00000010")]
            FO,
            [EnumValueData(Name = "LSFO", KeyValue = "GLAS00000013")]
            LSFO,
            [EnumValueData(Name = "DO", KeyValue = "GLAS00000012")]
            DO,
            [EnumValueData(Name = "GO", KeyValue = "GLAS00000011")]
            GO,
            [EnumValueData(Name = "LNG", KeyValue = "GLAS00000027")]
            LNG,
            [EnumValueData(Name = "LNG Cargo", KeyValue = "GLAS00000263")]
            LNGCargo,
        }

        /// <summary>
        /// The three attributed members have KeyValue text equal to their own integers:
        /// BelowTechnicalMinimum is 0 with key "0", and GreaterThanZero is 2 with key "2".
        /// </summary>
        public enum ROBStatus
        {
            [EnumValueData(Name = "Below Technical Min", KeyValue = "0")]
            BelowTechnicalMinimum,

            [EnumValueData(Name = "Below Operational Min", KeyValue = "1")]
            BelowOperationalMinimum,

            [EnumValueData(Name = "Greater Than Zero", KeyValue = "2")]
            GreaterThanZero,
            /// <summary>
            /// BelowOperationalMin and BelowTechnicalMin are separate members with integers 3 and 4
            /// and no attribute, so they do not equal BelowOperationalMinimum or
            /// BelowTechnicalMinimum and carry no key.
            /// </summary>
            BelowOperationalMin,
            BelowTechnicalMin,
        }

        /// <summary>
        /// The six base members take integers 0 to 5 in order, from Cadets at 0 to Other at 5, and
        /// the four assigned members below add no new values.
        /// </summary>
        public enum RankCategoryType
        {
            [EnumValueData(Name = "Cadets", KeyValue = "VSHP00000020")]
            Cadets,
            [EnumValueData(Name = "Petty Officers", KeyValue = "VSHP00000002")]
            PettyOfficers,
             [EnumValueData(Name = "Senior Officers", KeyValue = "VSHP00000001")]
            SeniorOfficers,
            [EnumValueData(Name = "Officers", KeyValue = "VSHP00000009")]
            Officers,
            [EnumValueData(Name = "Ratings", KeyValue = "VSHP00000010")]
            Ratings,
            [EnumValueData(Name = "Other", KeyValue = "VSHP00000015")]
            Other,
            /// <summary>
            /// Cadet, Officer, Others and PettyOfficer each take the integer of the member they are
            /// assigned from, so Cadet equals Cadets at 0 and Officer equals Officers at 3. Their
            /// attributes repeat the same Name and KeyValue. When two names share an integer,
            /// Enum.ToString and Enum.GetName may return either name.
            /// </summary>
            [EnumValueData(Name = "Cadets", KeyValue = "VSHP00000020")]
            Cadet = Cadets,
            [EnumValueData(Name = "Officers", KeyValue = "VSHP00000009")]
            Officer = Officers,
            [EnumValueData(Name = "Other", KeyValue = "VSHP00000015")]
            Others = Other,
            [EnumValueData(Name = "Petty Officers", KeyValue = "VSHP00000002")]
            PettyOfficer = PettyOfficers,
        }

        /// <summary>
        /// Member names and display Names differ in wording: SendToRecruitment is shown as Sent To
        /// Recruitment with key SR, and Draft as Recruitment In Draft with key DR.
        /// </summary>
        public enum RecruitmentStatusDescription
        {
            [EnumValueData(Name = "Recruitment In Draft", KeyValue ="DR")]
            Draft,
            [EnumValueData(Name = "Sent To Recruitment", KeyValue = "SR")]
            SendToRecruitment,
            [EnumValueData(Name = "Candidate Endorsed", KeyValue = "EN")]
            Endorsed,
            [EnumValueData(Name = "Recruitment In Progress", KeyValue = "IP")]
            InProgress
        }
    }
}

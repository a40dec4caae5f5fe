/*
 * Lists the kinds of budget audit events as an int-backed enum whose 117 members carry explicit
 * values from 0 to 116 with no gap, each tagged with a display name and a key string. Because each
 * value is written out, moving or inserting lines shifts no number; only editing a literal does.
 * Misc is the type's default, so an unset field or a stored zero reads as Misc. Casting an int
 * with no member, such as 117, still compiles and yields an unnamed value, so readers of stored
 * numbers must check it. Members are mostly grouped by budget area.
 */
using System;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    /// <summary>
    /// Each member pairs a numeric value with a display name and a reference key through
    /// EnumValueData; changing a numeric value or a key alters what already-stored audit rows
    /// resolve to, so new events go at the end with fresh numbers and keys.
    /// </summary>
    public enum BudgetAuditLogEventType
    {
        /// <summary>
        /// Key suffixes run one ahead of the numeric value for most members (value 0 has key
        /// 00000001), but the pattern does not hold throughout, so a key cannot be computed from
        /// the value.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Miscellaneous", KeyValue = ("GLAS00000001"))]
        Misc = 0,

        /// <summary>
        /// Every key is a fixed prefix followed by an eight-digit, zero-padded number; this member
        /// is a worked case of the usual step, value 1 with key 00000002.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Bid Request Updated", KeyValue = ("GLAS00000002"))]
        BidRequestUpdated = 1,

        /// <summary>
        /// The display name omits "Crew", so lookups by name cannot tell this event apart from the
        /// other cost-updated events by prefix alone.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Cost Updated", KeyValue = ("GLAS00000003"))]
        CrewCostUpdated = 2,

        /// <summary>
        /// Include and exclude events come in adjacent pairs, include first, for pay, travel, fix
        /// invoice, non fix invoice and establishment elements; here the pair is 3 and 4, with keys
        /// 00000004 and 00000005.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Pay Element Included", KeyValue = ("GLAS00000004"))]
        PayElementIncluded = 3,

        [DataAttributes.EnumValueData(Name = "Pay Element Excluded", KeyValue = ("GLAS00000005"))]
        PayElementExcluded = 4,

        /// <summary>
        /// The member name ends in Update rather than Updated and spells Victualling with a double
        /// l, while the template members 99 to 102 spell Victualing with one, so text searches
        /// across members need both spellings.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Victualling Cost Updated", KeyValue = ("GLAS00000006"))]
        VictuallingCostUpdate = 5,

        /// <summary>
        /// The Technical events are this one, the two item events after it and
        /// TechnicalProjectionPercentageChanged at 35; none of them has a remark or clone
        /// counterpart as the travel and invoice areas do.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Technical Cost Updated", KeyValue = ("GLAS00000007"))]
        TechnicalCostUpdated = 6,

        /// <summary>
        /// The display names of this member and the next omit "Technical", so they read the same as
        /// generic item events in any name-based listing.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Item Added", KeyValue = ("GLAS00000008"))]
        TechnicalCostItemAdded = 7,

        /// <summary>
        /// The matching update event is ItemUpdated at 116, whose display name uses the same short
        /// Item form, so the three item events are not contiguous.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Item Removed", KeyValue = ("GLAS00000009"))]
        TechnicalCostItemRemoved = 8,

        /// <summary>
        /// The display name has no area qualifier; travel, fix invoice, non fix invoice and
        /// establishment each have their own remark event (20, 21, 22 and 111), so this one is the
        /// unqualified case.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Remark Updated", KeyValue = ("GLAS00000010"))]
        RemarkUpdated = 9,

        /// <summary>
        /// Like CrewCostUpdated, the display name drops Crew; this combined event stands beside
        /// CrewCostUpdated (2) and RemarkUpdated (9), so listings show three separate rows for
        /// cost, remark and both.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Cost and Remark Updated", KeyValue = ("GLAS00000011"))]
        CrewCostAndRemarkUpdated = 10,

        /// <summary>
        /// Values 11 to 25 cover travel, fix invoice and non fix invoice, always in that order:
        /// first the include and exclude pairs, then blocks of three for cost, remark and combined
        /// cost-and-remark.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Travel Element Included", KeyValue = ("GLAS00000012"))]
        TravelElementIncluded = 11,

        [DataAttributes.EnumValueData(Name = "Travel Element Excluded", KeyValue = ("GLAS00000013"))]
        TravelElementExcluded = 12,

        /// <summary>
        /// The Fix Invoice wording here and in 18, 21 and 24 differs from the Fixed Invoice wording
        /// of 59 and 86 to 98, so name searches for the invoice area must match both forms.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Fix Invoice Element Included", KeyValue = ("GLAS00000014"))]
        FixInvoiceElementIncluded = 13,

        [DataAttributes.EnumValueData(Name = "Fix Invoice Element Excluded", KeyValue = ("GLAS00000015"))]
        FixInvoiceElementExcluded = 14,

        [DataAttributes.EnumValueData(Name = "Non Fix Invoice Element Included", KeyValue = ("GLAS00000016"))]
        NonFixInvoiceElementIncluded = 15,

        [DataAttributes.EnumValueData(Name = "Non Fix Invoice Element Excluded", KeyValue = ("GLAS00000017"))]
        NonFixInvoiceElementExcluded = 16,

        /// <summary>
        /// Within each block of three the area order repeats, so TravelCostUpdated is 17,
        /// TravelRemarkUpdated 20 and TravelCostRemarkUpdated 23; the step of three holds only
        /// inside 17 to 25 and not for the establishment events.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Travel Cost Updated", KeyValue = ("GLAS00000018"))]
        TravelCostUpdated = 17,

        [DataAttributes.EnumValueData(Name = "Fix Invoice Cost Updated", KeyValue = ("GLAS00000019"))]
        FixInvoiceCostUpdated = 18,

        [DataAttributes.EnumValueData(Name = "Non Fix Invoice Cost Updated", KeyValue = ("GLAS00000020"))]
        NonFixInvoiceCostUpdated = 19,

        [DataAttributes.EnumValueData(Name = "Travel Remark Updated", KeyValue = ("GLAS00000021"))]
        TravelRemarkUpdated = 20,

        [DataAttributes.EnumValueData(Name = "Fix Invoice Remark Updated", KeyValue = ("GLAS00000022"))]
        FixInvoiceRemarkUpdated = 21,

        [DataAttributes.EnumValueData(Name = "Non Fix Invoice Remark Updated", KeyValue = ("GLAS00000023"))]
        NonFixInvoiceRemarkUpdated = 22,

        /// <summary>
        /// The member name leaves out And, unlike CrewCostAndRemarkUpdated and
        /// EstablishmentCostAndRemarkUpdated, though the display name includes it; the two invoice
        /// members below follow the same shorter form.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Travel Cost and Remark Updated", KeyValue = ("GLAS00000024"))]
        TravelCostRemarkUpdated = 23,

        [DataAttributes.EnumValueData(Name = "Fix Invoice Cost and Remark Updated", KeyValue = ("GLAS00000025"))]
        FixInvoiceCostRemarkUpdated = 24,

        [DataAttributes.EnumValueData(Name = "Non Fix Invoice Cost and Remark Updated", KeyValue = ("GLAS00000026"))]
        NonFixInvoiceCostRemarkUpdated = 25,

        /// <summary>
        /// The member name spells "Lubeoil" while the display name spells "Luboil"; searches by
        /// name and by display text need different spellings.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Luboil Field Updated", KeyValue = ("GLAS00000027"))]
        LubeoilFieldUpdated = 26,

        /// <summary>
        /// The three copy events at 27 to 29 name only the source the budget is copied from and
        /// carry no area qualifier, in contrast to the per-area DataClone events from 54 on.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Copy From Assumption", KeyValue = ("GLAS00000028"))]
        CopyFromAssumption = 27,

        [DataAttributes.EnumValueData(Name = "Copy From Previous", KeyValue = ("GLAS00000029"))]
        CopyFromPrevious = 28,

        [DataAttributes.EnumValueData(Name = "Copy From Actual", KeyValue = ("GLAS00000030"))]
        CopyFromActual = 29,

        /// <summary>
        /// Field Updated events exist for lube oil (26), other crew cost (30) and crew training
        /// (114); the other areas record updates through cost, remark or entry events instead.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Other Crew Cost Field Updated", KeyValue = ("GLAS00000031"))]
        OtherCrewCostFieldUpdated = 30,

        [DataAttributes.EnumValueData(Name = "Budget Status Changed", KeyValue = ("GLAS00000032"))]
        BudgetStatusChanged = 31,

        /// <summary>
        /// The display name contains a slash, which C# identifiers cannot hold, so the member name
        /// runs the letters together as GMBD.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Budget Submitted To GM/BD", KeyValue = ("GLAS00000033"))]
        BudgetSubmittedToGMBD = 32,

        [DataAttributes.EnumValueData(Name = "Crew Projection Cost Changed", KeyValue = ("GLAS00000034"))]
        CrewProjectionCostChanged = 33,

        /// <summary>
        /// The display name adds "in Crew Wages", which the member name lacks; display names are
        /// written out for each member and are not derived from member names.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Wage Scale Type Changed in Crew Wages", KeyValue = ("GLAS00000035"))]
        WageScaleTypeChanged = 34,

        [DataAttributes.EnumValueData(Name = "Technical Projection Percentage Changed", KeyValue = ("GLAS00000036"))]
        TechnicalProjectionPercentageChanged = 35,

        /// <summary>
        /// Assumption entries for wage scale (36, 37) and wage scale type (38, 39) have add and
        /// update events but no delete event.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Wage Scale Assumption Entry Added", KeyValue = ("GLAS00000037"))]
        WageScaleAssumptionEntryAdded = 36,

        [DataAttributes.EnumValueData(Name = "Wage Scale Assumption Entry Updated", KeyValue = ("GLAS00000038"))]
        WageScaleAssumptionEntryUpdated = 37,

        [DataAttributes.EnumValueData(Name = "Wage Scale Type Assumption Entry Added", KeyValue = ("GLAS00000039"))]
        WageScaleTypeAssumptionEntryAdded = 38,

        [DataAttributes.EnumValueData(Name = "Wage Scale Type Assumption Entry Updated", KeyValue = ("GLAS00000040"))]
        WageScaleTypeAssumptionEntryUpdated = 39,

        /// <summary>
        /// Minimum safe manning has header add and update plus detail add and delete, but no detail
        /// update event, unlike the other crew cost and travel airfare groups that follow.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Minimum Safe Manning Header Entry Added", KeyValue = ("GLAS00000041"))]
        MinimumSafeManningHeaderEntryAdded = 40,

        [DataAttributes.EnumValueData(Name = "Minimum Safe Manning Header Entry Updated", KeyValue = ("GLAS00000042"))]
        MinimumSafeManningHeaderEntryUpdated = 41,

        [DataAttributes.EnumValueData(Name = "Minimum Safe Manning Detail Entry Added", KeyValue = ("GLAS00000043"))]
        MinimumSafeManningDetailEntryAdded = 42,

        [DataAttributes.EnumValueData(Name = "Minimum Safe Manning Detail Entry Deleted", KeyValue = ("GLAS00000044"))]
        MinimumSafeManningDetailEntryDeleted = 43,

        /// <summary>
        /// Other crew cost (44 to 48) and travel airfare (49 to 53) each have five entry events:
        /// header add and update, then detail add, update and delete.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Other Crew Cost Header Entry Added", KeyValue = ("GLAS00000045"))]
        OtherCrewCostHeaderEntryAdded = 44,

        [DataAttributes.EnumValueData(Name = "Other Crew Cost Header Entry Updated", KeyValue = ("GLAS00000046"))]
        OtherCrewCostHeaderEntryUpdated = 45,

        [DataAttributes.EnumValueData(Name = "Other Crew Cost Detail Entry Added", KeyValue = ("GLAS00000047"))]
        OtherCrewCostDetailEntryAdded = 46,

        [DataAttributes.EnumValueData(Name = "Other Crew Cost Detail Entry Updated", KeyValue = ("GLAS00000048"))]
        OtherCrewCostDetailEntryUpdated = 47,

        [DataAttributes.EnumValueData(Name = "Other Crew Cost Detail Entry Deleted", KeyValue = ("GLAS00000049"))]
        OtherCrewCostDetailEntryDeleted = 48,

        [DataAttributes.EnumValueData(Name = "Travel Airfare Header Entry Added", KeyValue = ("GLAS00000050"))]
        TravelAirfareHeaderEntryAdded = 49,

        [DataAttributes.EnumValueData(Name = "Travel Airfare Header Entry Updated", KeyValue = ("GLAS00000051"))]
        TravelAirfareHeaderEntryUpdated = 50,

        [DataAttributes.EnumValueData(Name = "Travel Airfare Detail Entry Added", KeyValue = ("GLAS00000052"))]
        TravelAirfareDetailEntryAdded = 51,

        [DataAttributes.EnumValueData(Name = "Travel Airfare Detail Entry Updated", KeyValue = ("GLAS00000053"))]
        TravelAirfareDetailEntryUpdated = 52,

        [DataAttributes.EnumValueData(Name = "Travel Airfare Detail Entry Deleted", KeyValue = ("GLAS00000054"))]
        TravelAirfareDetailEntryDeleted = 53,

        /// <summary>
        /// The clone events for travel airfare, wage scale, wage scale type, minimum safe manning
        /// and other crew cost sit together at 54 to 58, with fixed invoice at 59; the later groups
        /// place their clone event inside the group instead.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Travel Airfare Data Clone", KeyValue = ("GLAS00000055"))]
        TravelAirfareDataClone = 54,

        [DataAttributes.EnumValueData(Name = "Wage Scale Data Clone", KeyValue = ("GLAS00000056"))]
        WageScaleDataClone = 55,

        [DataAttributes.EnumValueData(Name = "Wage Scale Type Data Clone", KeyValue = ("GLAS00000057"))]
        WageScaleTypeDataClone = 56,

        [DataAttributes.EnumValueData(Name = "Minimum Safe Manning Data Clone", KeyValue = ("GLAS00000058"))]
        MinimumSafeManningDataClone = 57,

        [DataAttributes.EnumValueData(Name = "Other Crew Cost Data Clone", KeyValue = ("GLAS00000059"))]
        OtherCrewCostDataClone = 58,

        /// <summary>
        /// Key suffixes 00000061 and 00000062 are not used by any member, so the keys jump from
        /// 00000060 to the next value's key.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Fixed Invoice Data Clone", KeyValue = ("GLAS00000060"))]
        FixedInvoiceDataClone = 59,

        /// <summary>
        /// This key is also held by TravelHeaderEntryAdded (value 78); a lookup from key to member
        /// finds two candidates, and which one it returns depends on the lookup code.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Travel Port Agency Header Entry Added", KeyValue = ("GLAS00000079"))]
        TravelPortAgencyHeaderEntryAdded = 60,

        /// <summary>
        /// The key is the same as TravelHeaderEntryUpdated's (value 79).
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Travel Port Agency Header Entry Updated", KeyValue = ("GLAS00000080"))]
        TravelPortAgencyHeaderEntryUpdated = 61,

        /// <summary>
        /// From this member the keys return to running one ahead of the value (62 has 00000063) and
        /// stay so through 115; among values 60 and up, only 60, 61 and 116 leave that step.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Travel Port Agency Detail Entry Added", KeyValue = ("GLAS00000063"))]
        TravelPortAgencyDetailEntryAdded = 62,

        [DataAttributes.EnumValueData(Name = "Travel Port Agency Detail Entry Updated", KeyValue = ("GLAS00000064"))]
        TravelPortAgencyDetailEntryUpdated = 63,

        [DataAttributes.EnumValueData(Name = "Travel Port Agency Detail Entry Deleted", KeyValue = ("GLAS00000065"))]
        TravelPortAgencyDetailEntryDeleted = 64,

        [DataAttributes.EnumValueData(Name = "Travel Port Agency Data Clone", KeyValue = ("GLAS00000066"))]
        TravelPortAgencyDataClone = 65,

        /// <summary>
        /// Travel port agency (60 to 65), contract length (66 to 71) and seniority (72 to 77) share
        /// one six-member shape: header added, header updated, detail added, detail updated, detail
        /// deleted, data clone; the clone is the group start plus 5, giving 65, 71 and 77.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Contract Length Header Entry Added", KeyValue = ("GLAS00000067"))]
        ContractLengthHeaderEntryAdded = 66,

        [DataAttributes.EnumValueData(Name = "Contract Length Header Entry Updated", KeyValue = ("GLAS00000068"))]
        ContractLengthHeaderEntryUpdated = 67,

        [DataAttributes.EnumValueData(Name = "Contract Length Detail Entry Added", KeyValue = ("GLAS00000069"))]
        ContractLengthDetailEntryAdded = 68,

        [DataAttributes.EnumValueData(Name = "Contract Length Detail Entry Updated", KeyValue = ("GLAS00000070"))]
        ContractLengthDetailEntryUpdated = 69,

        [DataAttributes.EnumValueData(Name = "Contract Length Detail Entry Deleted", KeyValue = ("GLAS00000071"))]
        ContractLengthDetailEntryDeleted = 70,

        [DataAttributes.EnumValueData(Name = "Contract Length Data Clone", KeyValue = ("GLAS00000072"))]
        ContractLengthDataClone = 71,

        /// <summary>
        /// The display name says "Updated" although the member is the "Added" event, and it matches
        /// the next member's display name; only the key tells the two apart.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Seniority Header Entry Updated", KeyValue = ("GLAS00000073"))]
        SeniorityHeaderEntryAdded = 72,

        [DataAttributes.EnumValueData(Name = "Seniority Header Entry Updated", KeyValue = ("GLAS00000074"))]
        SeniorityHeaderEntryUpdated = 73,

        [DataAttributes.EnumValueData(Name = "Seniority Detail Entry Added", KeyValue = ("GLAS00000075"))]
        SeniorityDetailEntryAdded = 74,

        [DataAttributes.EnumValueData(Name = "Seniority Detail Entry Updated", KeyValue = ("GLAS00000076"))]
        SeniorityDetailEntryUpdated = 75,

        [DataAttributes.EnumValueData(Name = "Seniority Detail Entry Deleted", KeyValue = ("GLAS00000077"))]
        SeniorityDetailEntryDeleted = 76,

        [DataAttributes.EnumValueData(Name = "Seniority Data Clone", KeyValue = ("GLAS00000078"))]
        SeniorityDataClone = 77,

        /// <summary>
        /// This key is shared with TravelPortAgencyHeaderEntryAdded (value 60).
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Travel Header Entry Added", KeyValue = ("GLAS00000079"))]
        TravelHeaderEntryAdded = 78,

        /// <summary>
        /// This key is shared with TravelPortAgencyHeaderEntryUpdated (value 61).
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Travel Header Entry Updated", KeyValue = ("GLAS00000080"))]
        TravelHeaderEntryUpdated = 79,

        /// <summary>
        /// Wage scale (80 to 82) and wage scale type (83 to 85) each have header add, header update
        /// and detail delete only; their clone events sit at 55 and 56 and their assumption entries
        /// at 36 to 39.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Wage Scale Header Entry Added", KeyValue = ("GLAS00000081"))]
        WageScaleHeaderEntryAdded = 80,

        [DataAttributes.EnumValueData(Name = "Wage Scale Header Entry Updated", KeyValue = ("GLAS00000082"))]
        WageScaleHeaderEntryUpdated = 81,

        [DataAttributes.EnumValueData(Name = "Wage Scale Detail Entry Deleted", KeyValue = ("GLAS00000083"))]
        WageScaleDetailEntryDeleted = 82,

        [DataAttributes.EnumValueData(Name = "Wage Scale Type Header Entry Added", KeyValue = ("GLAS00000084"))]
        WageScaleTypeHeaderEntryAdded = 83,

        [DataAttributes.EnumValueData(Name = "Wage Scale Type Header Entry Updated", KeyValue = ("GLAS00000085"))]
        WageScaleTypeHeaderEntryUpdated = 84,

        [DataAttributes.EnumValueData(Name = "Wage Scale Type Detail Entry Deleted", KeyValue = ("GLAS00000086"))]
        WageScaleTypeDetailEntryDeleted = 85,

        /// <summary>
        /// Fixed invoice header and detail events run 86 to 90 in the five-event shape, while its
        /// clone event is at 59, away from this block.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Fixed Invoice Header Entry Added", KeyValue = ("GLAS00000087"))]
        FixedInvoiceHeaderEntryAdded = 86,

        [DataAttributes.EnumValueData(Name = "Fixed Invoice Header Entry Updated", KeyValue = ("GLAS00000088"))]
        FixedInvoiceHeaderEntryUpdated = 87,

        [DataAttributes.EnumValueData(Name = "Fixed Invoice Detail Entry Added", KeyValue = ("GLAS00000089"))]
        FixedInvoiceDetailEntryAdded = 88,

        [DataAttributes.EnumValueData(Name = "Fixed Invoice Detail Entry Updated", KeyValue = ("GLAS00000090"))]
        FixedInvoiceDetailEntryUpdated = 89,

        [DataAttributes.EnumValueData(Name = "Fixed Invoice Detail Entry Deleted", KeyValue = ("GLAS00000091"))]
        FixedInvoiceDetailEntryDeleted = 90,

        /// <summary>
        /// Global assumption has only detail add and update events, with no header, delete or clone
        /// event.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Global Assumption Detail Entry Added", KeyValue = ("GLAS00000092"))]
        GlobalAssumptionDetailEntryAdded = 91,

        [DataAttributes.EnumValueData(Name = "Global Assumption Detail Entry Updated", KeyValue = ("GLAS00000093"))]
        GlobalAssumptionDetailEntryUpdated = 92,

        /// <summary>
        /// The six percentage events list fixed invoice, then non fixed invoice, each in the order
        /// recruitment, operational cost, social and union; the member names keep the single N of
        /// the display names.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Fixed Invoice Recruitment Percentage Changed", KeyValue = ("GLAS00000094"))]
        FixedInvoiceRecruitmentPercentageChanged = 93,

        [DataAttributes.EnumValueData(Name = "Fixed Invoice Operational Cost Percentage Changed", KeyValue = ("GLAS00000095"))]
        FixedInvoiceOperationalCostPercentageChanged = 94,

        [DataAttributes.EnumValueData(Name = "Fixed Invoice Social N Union Percentage Changed", KeyValue = ("GLAS00000096"))]
        FixedInvoiceSocialNUnionPercentageChanged = 95,

        [DataAttributes.EnumValueData(Name = "Non Fixed Invoice Recruitment Percentage Changed", KeyValue = ("GLAS00000097"))]
        NonFixedInvoiceRecruitmentPercentageChanged = 96,

        [DataAttributes.EnumValueData(Name = "Non Fixed Invoice Operational Cost Percentage Changed", KeyValue = ("GLAS00000098"))]
        NonFixedInvoiceOperationalCostPercentageChanged = 97,

        [DataAttributes.EnumValueData(Name = "Non Fixed Invoice Social N Union Percentage Changed", KeyValue = ("GLAS00000099"))]
        NonFixedInvoiceSocialNUnionPercentageChanged = 98,

        /// <summary>
        /// The victualing template events use Header and Details without the Entry wording of other
        /// groups, and have add and update events only.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Victualing Template Header Added", KeyValue = ("GLAS00000100"))]
        VictualingTemplateHeaderAdded = 99,

        [DataAttributes.EnumValueData(Name = "Victualing Template Header Updated", KeyValue = ("GLAS00000101"))]
        VictualingTemplateHeaderUpdated = 100,

        [DataAttributes.EnumValueData(Name = "Victualing Template Details Added", KeyValue = ("GLAS00000102"))]
        VictualingTemplateDetailsAdded = 101,

        [DataAttributes.EnumValueData(Name = "Victualing Template Details Updated", KeyValue = ("GLAS00000103"))]
        VictualingTemplateDetailsUpdated = 102,

        /// <summary>
        /// Crew cost element (103, 104) and crew projection percentage (105, 106) each pair an add
        /// with an update and have no delete; CrewProjectionCostChanged at 33 is a separate event.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Crew Cost Element Added", KeyValue = ("GLAS00000104"))]
        CrewCostElementAdded = 103,

        [DataAttributes.EnumValueData(Name = "Crew Cost Element Updated", KeyValue = ("GLAS00000105"))]
        CrewCostElementUpdated = 104,

        [DataAttributes.EnumValueData(Name = "Crew Projection Percentage Added", KeyValue = ("GLAS00000106"))]
        CrewProjectionPercentageAdded = 105,

        [DataAttributes.EnumValueData(Name = "Crew Projection Percentage Updated", KeyValue = ("GLAS00000107"))]
        CrewProjectionPercentageUpdated = 106,

        /// <summary>
        /// This event stands alone, with no related add, update or delete members.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Direct Employment Rate Changed", KeyValue = ("GLAS00000108"))]
        DirectEmploymentRateChanged = 107,

        /// <summary>
        /// The establishment events 108 to 113 keep the include, exclude, cost, remark and
        /// combined-update sequence of travel and the invoices, but in one contiguous run for a
        /// single area, ending with a percentage change event.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Establishment Element Included", KeyValue = ("GLAS00000109"))]
        EstablishmentElementIncluded = 108,

        [DataAttributes.EnumValueData(Name = "Establishment Element Excluded", KeyValue = ("GLAS00000110"))]
        EstablishmentElementExcluded = 109,

        [DataAttributes.EnumValueData(Name = "Establishment Cost Updated", KeyValue = ("GLAS00000111"))]
        EstablishmentCostUpdated = 110,

        [DataAttributes.EnumValueData(Name = "Establishment Remark Updated", KeyValue = ("GLAS00000112"))]
        EstablishmentRemarkUpdated = 111,

        [DataAttributes.EnumValueData(Name = "Establishment Cost and Remark Updated", KeyValue = ("GLAS00000113"))]
        EstablishmentCostAndRemarkUpdated = 112,

        [DataAttributes.EnumValueData(Name = "Establishment Percentage Changed", KeyValue = ("GLAS00000114"))]
        EstablishmentPercentageChanged = 113,

        /// <summary>
        /// Crew training has only this cost field event and the template details add event after
        /// it; unlike the victualing template, it has no header or update event.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Crew Training Cost Field Updated", KeyValue = ("GLAS00000115"))]
        CrewTrainingCostFieldUpdated = 114,

        /// <summary>
        /// With value 115 and key 00000116, this member is the last to keep the one-ahead key step;
        /// the member after it holds the highest value, 116, so a new member would take 117.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Crew Training Template Details Added", KeyValue = ("GLAS00000116"))]
        CrewTrainingTemplateDetailsAdded = 115,

        /// <summary>
        /// The key jumps to 00000119, leaving 00000117 and 00000118 unused, so the next new member
        /// cannot take its key by counting up from this one.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Item Updated", KeyValue = ("GLAS00000119"))]
        ItemUpdated = 116
    }
}

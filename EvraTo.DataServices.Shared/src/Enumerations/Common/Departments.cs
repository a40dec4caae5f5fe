/*
 * Names departments, numbered by position from 0 at Technical, so None is 9 and not the default
 * value. Only Technical, Crew, Office and Purchase carry an EnumValueData key (TECH, CREW, OFFICE,
 * PRCH), and the remaining members carry none.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    /// <summary>
    /// The keys are the server's department ids, as 001's Department gives them (Purchase is its Purchasing).
    /// </summary>
    public enum Departments
    {
        [EnumValueData(Name = "Technical", KeyValue = "TECH")]
        Technical,
        Marine,
        Operations,
        [EnumValueData(Name = "Crew", KeyValue = "CREW")]
        Crew,
        [EnumValueData(Name = "Office", KeyValue = "OFFICE")]
        Office,
        Crewing,
        Deck,
        Fleet,
        Nautical,
        None,
        OTHR,
        Personnel,
        Planning,
        [EnumValueData(Name = "Purchase", KeyValue = "PRCH")]
        Purchase,
        QHSE,
        Ship,
        ADMIN,
        Accounts,
        Authorisers,
        BusinessExcellance,
        Document,
        DryDock,
        HR,
        Hse,
        Invoices,
        MarineOperations,
        NotApplicable,
        Others,
        PROM,
        PayrollOfficer,
        Procurement,
        ShipManagement,
        ShorebasedAccountAdministrator,
        ShorebasedManager,
        ShorebasedOfficer,
        Suez,
        TDMS,
        /// <summary>
        /// TECHNICAL (37) differs from Technical (0) only by case and has no EnumValueData, so it
        /// does not carry the TECH key.
        /// </summary>
        TECHNICAL,
        TechnicalShorebased,
        Tms,
        Unknown,
        VesselAccountAdministrator,
        VesselOfficer
    }
}

/*
 * Invoice origins, CrewTravelInvoice (0) through Balance (6), each tied by EnumValueData to a
 * display Name and a single-letter KeyValue. The letters do not always match the Name's initial;
 * for example, CateringInvoice uses K and Balance uses V.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum OriginType
    {
        [EnumValueData(Name = "Crew Travel", KeyValue = "T")]
        CrewTravelInvoice,
        [EnumValueData(Name = "Crew Wages", KeyValue = "W")]
        CrewWagesInvoice,
        [EnumValueData(Name = "Vessel Cash", KeyValue = "C")]
        VesselCashInvoice,
        [EnumValueData(Name = "Disbursements", KeyValue = "D")]
        DisbursementsInvoice,
        [EnumValueData(Name = "Sundry", KeyValue = "S")]
        SundryInvoice,
        [EnumValueData(Name = "Catering", KeyValue = "K")]
        CateringInvoice,
        [EnumValueData(Name = "Balance", KeyValue = "V")]
        Balance
    }
}

/*
 * Names where a record of parts used comes from; each source carries a display name and key value
 * through EnumValueData.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum PartsUsedSource
    {
        [EnumValueData(Name = "EnvironmentODS", KeyValue = "SYST00000195")]
        EnvironmentODS = 0,

        [EnumValueData(Name = "Spare", KeyValue = "SYST00000201")]
        Spare = 1,

        [EnumValueData(Name = "Goods Receipt", KeyValue = "SYST00000202")]
        GoodsReceipt = 2,

        [EnumValueData(Name = "Landing form", KeyValue = "SYST00000218")]
        LandingForm = 3,

        /// <summary>
        /// Values run from 0 to 6 without gaps; the key values rise with them but are not
        /// consecutive.
        /// </summary>
        [EnumValueData(Name = "Reject Report Work Done", KeyValue = "SYST00000270")]
        RejectReportWorkDone = 4,

        [EnumValueData(Name = "Defect Manager Report Work Done", KeyValue = "SYST00000290")]
        DefectManagerReportWorkDone = 5,

        [EnumValueData(Name = "HDM Report Work Done", KeyValue = "SYST00000291")]
        HDMReportWorkDone = 6,
    }
}

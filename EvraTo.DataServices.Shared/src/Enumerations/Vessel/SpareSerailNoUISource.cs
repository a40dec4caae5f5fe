/*
 * Names the flows that a spare serial number UI can be opened from; only the first four carry
 * EnumValueData.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum SpareSerailNoUISource
    {
        [EnumValueData(Name = "Goods Receipt", KeyValue = "SYST00000185")]
        GoodsReceipt = 0,

        [EnumValueData(Name = "Environment ODS", KeyValue = "SYST00000186")]
        EnvironmentODS = 1,

        [EnumValueData(Name = "Inventory", KeyValue = "SYST00000187")]
        Inventory = 2,

        [EnumValueData(Name = "Landing Form", KeyValue = "SYST00000188")]
        LandingForm = 3,
        Waste = 4,
        SpareSerialNoView = 5,
        UniqueIdentifierPage = 6,
        /// <summary>
        /// OTHERS and VLPTimeOut have no explicit value and so take 7 and 8, following
        /// UniqueIdentifierPage at 6.
        /// </summary>
        OTHERS,
        VLPTimeOut,
    }
}

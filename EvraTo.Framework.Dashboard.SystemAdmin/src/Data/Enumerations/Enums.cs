namespace EvraTo.Framework.Dashboard.SystemAdmin.Data.Enumerations
{
    /// <summary>
    /// The enumerations of the system admin dashboard.
    /// </summary>
    public static class Enums
    {
        /// <summary>
        /// Various periodend process Enumerations.
        /// </summary>
        public enum PeriodEndProcessOverviewEnum
        {
            /// <summary>
            /// No Date Set
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "No Date Set", KeyValue = "ControllerNoDate")]
            ControllerNoDate = 0,

            /// <summary>
            /// Six Months
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "6 Months", KeyValue = "ControllerSixMonths")]
            ControllerSixMonths = 1,

            /// <summary>
            /// Three Months
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "3 Months", KeyValue = "ControllerThreeMonths")]
            ControllerThreeMonths = 2,

            /// <summary>
            /// One Month
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "1 Month", KeyValue = "Controller1Month")]
            ControllerOneMonth = 3,

            /// <summary>
            /// Twelve Months
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "12 Months", KeyValue = "RollAndClearTwelveMonths")]
            RollAndClearTwelveMonths = 4,

            /// <summary>
            /// Six Months
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "6 Months", KeyValue = "RollAndClearSixMonths")]
            RollAndClearSixMonths = 5,

            /// <summary>
            /// Three Months
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "3 Months", KeyValue = "RollAndClearThreeMonths")]
            RollAndClearThreeMonths = 6,

            /// <summary>
            /// One Month
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "1 Month", KeyValue = "RollAndClearOneMonth")]
            RollAndClearOneMonth = 7,

            /// <summary>
            /// No Date Set
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "No Date Set", KeyValue = "ExchangeRevalNoDate")]
            ExchangeRevalNoDate = 8,

            /// <summary>
            /// Six Months
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "6 Months", KeyValue = "ExchangeRevalSixMonths")]
            ExchangeRevalSixMonths = 9,

            /// <summary>
            /// Three Months
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "3 Months", KeyValue = "ExchangeRevalThreeMonths")]
            ExchangeRevalThreeMonths = 10,

            /// <summary>
            /// One Month
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "1 Month", KeyValue = "ExchangeReval1Month")]
            ExchangeRevalOneMonth = 11,

            /// <summary>
            /// PO Accruals
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "PO Accruals", KeyValue = "POAccruals")]
            POAccruals = 12,

            /// <summary>
            /// Invoice Order Accruals
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Invoice Order Accruals", KeyValue = "InvoiceOrderAccruals")]
            InvoiceOrderAccruals = 13,

            /// <summary>
            /// Other Accruals
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Other Accruals", KeyValue = "OtherAccruals")]
            OtherAccruals = 14,

            /// <summary>
            /// No Date Set
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "No Date Set", KeyValue = "FixedAssetDepreciationNoDate")]
            FixedAssetDepreciationNoDate = 15,

            /// <summary>
            /// Six Months
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "6 Months", KeyValue = "FixedAssetDepreciationSixMonths")]
            FixedAssetDepreciationSixMonths = 16,

            /// <summary>
            /// Three Months
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "3 Months", KeyValue = "FixedAssetDepreciationThreeMonths")]
            FixedAssetDepreciationThreeMonths = 17,

            /// <summary>
            /// One Month
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "1 Month", KeyValue = "FixedAssetDepreciation1Month")]
            FixedAssetDepreciation1Month = 18,

            /// <summary>
            /// Acc Comp AR Posted
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "AccCompARPosted", KeyValue = "AccCompARPosted")]
            AccCompARPosted = 19,

            /// <summary>
            /// Acc Comp AP Unposted
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "AccCompAPUnposted", KeyValue = "AccCompAPUnposted")]
            AccCompAPUnposted = 20,

            /// <summary>
            /// Acc Comp AP Posted
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "AccCompAPPosted", KeyValue = "AccCompAPPosted")]
            AccCompAPPosted = 21,

            /// <summary>
            /// Un Acc Comp AR Posted
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "UnAccCompARPosted", KeyValue = "UnAccCompARPosted")]
            UnAccCompARPosted = 22,

            /// <summary>
            /// Un Acc Comp AP Unposted
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "UnAccCompAPUnposted", KeyValue = "UnAccCompAPUnposted")]
            UnAccCompAPUnposted = 23,

            /// <summary>
            /// Un Acc Comp AP Posted
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "UnAccCompAPPosted", KeyValue = "UnAccCompAPPosted")]
            UnAccCompAPPosted = 24,

            /// <summary>
            /// Fixed Asset Unrecorded Invoice
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Unrecorded Assets Invoice", KeyValue = "FixedAssetUnrecordedInvoice")]
            FixedAssetUnrecordedInvoice = 25,

            /// <summary>
            /// Fixed Asset Unrecorded Ledger
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Unrecorded Assets Ledger", KeyValue = "FixedAssetUnrecordedLedger")]
            FixedAssetUnrecordedLedger = 26,

            /// <summary>
            /// Fixed Asset Purchase Order
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Purchase Order Assets", KeyValue = "FixedAssetPurchaseOrder")]
            FixedAssetPurchaseOrder = 27,

            /// <summary>
            /// Uncleared Entries: the controller's count with no date set (the name is the period its rows are asked for)
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "No Date Set", KeyValue = "UnclearedEntries")]
            UnclearedEntries = 28
        }
    }
}

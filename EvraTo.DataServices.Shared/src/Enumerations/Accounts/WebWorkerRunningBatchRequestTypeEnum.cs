/*
 * Request kinds for running batches: the first eight members are numbered 0 to 7 by position and
 * carry a display Name and KeyValue, while the last three take explicit values 8 to 10 and carry
 * no attribute.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum WebWorkerRunningBatchRequestTypeEnum
    {
        [EnumValueData(Name = "Entity Invoice Accrual", KeyValue = "GLAS00000032")]
        EntityInvoiceAccrual = 0,

        [EnumValueData(Name = "Travel File Upload", KeyValue = "GLAS00000033")]
        TravelFileUpload,

        [EnumValueData(Name = "Travel Transaction Process", KeyValue = "GLAS00000034")]
        TravelTransactionProcess,

        [EnumValueData(Name = "Mts File Upload", KeyValue = "GLAS00000035")]
        MtsFileUpload,

        [EnumValueData(Name = "Mts Transaction Process", KeyValue = "GLAS00000036")]
        MtsTransactionProcess,

        [EnumValueData(Name = "Consolidated Accrual Process", KeyValue = "GLAS00000120")]
        ConsolidatedAccrualProcess,

        [EnumValueData(Name = "Process Bot Ledger Template", KeyValue = "GLAS00000122")]
        ProcessBotLedgerTemplate,

        /// <summary>
        /// ProcessBotNonPoInvoiceTemplate is 7 only by position; adding a member above it would
        /// make it 8, the same value as BotTemplateUploadStatus.
        /// </summary>
        [EnumValueData(Name = "Process Bot Non Po Invoice Template", KeyValue = "GLAS00000123")]
        ProcessBotNonPoInvoiceTemplate,
        BotTemplateUploadStatus = 8,
        CostApprovalEntityInvoiceBatchImport = 9,
        Ledger = 10,
    }
}

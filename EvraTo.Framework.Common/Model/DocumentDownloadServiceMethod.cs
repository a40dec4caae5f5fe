/*
 * An int-backed enum of twenty-one members that name document download methods.
 */
namespace EvraTo.Framework.Common.Model
{
    public enum DocumentDownloadServiceMethod
    {
        /// <summary>
        /// No values are assigned explicitly, so members are numbered from zero in declaration
        /// order, and an unset field of this type reads as ENT_SALES_LEDGER_DOCUMENT. Inserting or
        /// reordering members shifts every later number.
        /// </summary>
        ENT_SALES_LEDGER_DOCUMENT,
        InspectionPhotographsAndDocumentsMobile,
        GetDocumentsByModuleId,
        Cloud,
        CompressedDownload,
        DownloadEntSalesDocumentsFromCloud,
        DownloadDocumentAsync,
        DownloadInvoiceDocument,
        DownloadVoucherDocumentAndMergeWithEttXForVesselAESimple,
        DownloadVoucherDocumentFromCloudStorageAsynchronously,
        DownloadVoucherDocuments,
        DownloadZipFromCloud,
        GetByqueue,
        GetDocument,
        GetInvoiceIdsAndGetAccountAsync,
        GetVAttachment,
        GetVoucherDocument,
        Custom,
        Invoice,
        Invoice_And_CashAccount,
        DownloadStandardManagementDocument,
    }
}
